/*
 * Drives the main menu scene through Play's text commands, such as click, tap, type, wait and
 * back, and checks the printed screen, the static PlayerData and StatePlayer, and what was written
 * to PlayerPrefs. Most tests start from Home, which saves a game with the given agents and money
 * and then loads the menu. Pending messages are queued by setting StatePlayer fields before the
 * scene loads. The Agent helper builds agents whose names and salaries are fixed, so roster order
 * and dialog texts can be matched exactly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Home in the main menu: its pending messages, speeches, naming the agency, the
/// newspaper, and the agent screens it leads to (roster, details, applicants, hiring, firing,
/// promotion, the item shop), their dialog boxes and the way back.</summary>
public class HomeTests
{
    /// <summary>
    /// Scene paths of the speech, confirmation box and shop dialogs, which many clicks and Shows
    /// checks below are built from.
    /// </summary>
    private const string Speech = "MainMenu/CanvasDialog/DialogSpeech";
    private const string Box = "MainMenu/CanvasDialog/DialogBox";
    private const string Shop = "MainMenu/CanvasDialog/DialogShop";

    /// <summary>A saved game whose tutorials are played, with the given agents hired and the
    /// money given, opened at home.</summary>
    private static Play Home(int money, params AgentData[] agents)
    {
        // The callback adds the agents and sets the money on the player data of the saved game
        // before the menu is loaded.
        Play play = Play.Saved(() =>
        {
            PlayerData.PlayerAgent.AddRange(agents);
            PlayerData.Money = money;
        });
        play.Load("PrototypeMenu");
        return play;
    }

    private static AgentData Agent(string name, AgentType job, int level, int salary, bool promotable = false)
    {
        AgentData agent = AgentUtility.RandomizeAgentData(level, level, AgentGender.Female, job);
        agent.FirstName = name;
        agent.LastName = "Doe";
        // FullName is rebuilt after the names change, so rows and confirmation boxes read like
        // "Ann Doe".
        agent.FullName = agent.GetCompleteName();
        agent.Salary = salary;
        // Experience set to the next threshold is what makes the details screen show "LEVEL UP
        // READY" in the promotion test.
        if (promotable) agent.Exp = agent.NextExp;
        return agent;
    }

    /// <summary>The roster rows' names, top to bottom.</summary>
    private static string Roster()
    {
        // Keeps only the first word of each row's name, so rows "Ann Doe" and "Bob Doe" give
        // "Ann,Bob".
        return string.Join(",", StatePlayer.MainMenuManager.AgentList.ListContent.Items.Select(i => i.Name.text.Split(' ')[0]));
    }

    /// <summary>Taps through a speech, line by line, until it closes.</summary>
    private static void ReadSpeech(Play play)
    {
        // Clicks OK when the button is showing and taps otherwise, which finishes typing the
        // current line; the cap of 20 steps turns a speech that never closes into a failed
        // assertion rather than an endless loop.
        for (int i = 0; i < 20 && play.Shows(Speech); i++)
            play.Do(play.Shows(Speech + "/ButtonOK") ? "click " + Speech + "/ButtonOK" : "tap");
        Assert.False(play.Shows(Speech));
    }

    [Fact]
    public void HomeShowsOnePendingMessageAtATimeNewsFirstAndTutorialsLast()
    {
        Play play = new Play(null);
        // Every pending message is queued at once, to show that home shows them one by one in a
        // fixed order rather than together.
        StatePlayer.NewsHeadline = "Embassy secrets in the morning papers";
        StatePlayer.MissionSpeech = "[Iris]The mission speech.";
        StatePlayer.FunderSpeeches.Add("[Mayor Hale]The funder speech.");
        StatePlayer.NearHeatSpeech = "[Bane]The near heat speech.";
        StatePlayer.GameOverSpeech = "[Iris]The game over speech.";
        play.Load("PrototypeMenu");

        Assert.Contains("Embassy secrets in the morning papers", play.Screen);
        // No speech may open while the newspaper is still up; closing the paper is what lets the
        // queue move on.
        Assert.False(play.Shows(Speech));
        play.Do("click MainMenu/CanvasDialog/Newspaper/Area", "wait 1");
        // The queued speeches must come in this order, each only after OK closes the one before
        // it.
        foreach (string speech in new[] { "The mission speech.", "The funder speech.", "The near heat speech.", "The game over speech." })
        {
            Assert.Contains(speech, play.Screen);
            play.Do("click " + Speech + "/ButtonOK", "wait 1");
        }
        // The tutorial's welcome comes only after every queued message has been closed.
        Assert.Contains("Welcome to your new agency", play.Screen);
        Assert.Equal(TutorialManagerState.Playing, StatePlayer.TutorialManager.State);
    }

    [Fact]
    public void ASpeechTypesItsLinesWithTheSpeakersPortraitsAndATapShowsTheWholeLine()
    {
        Play play = Home(1000);
        // Ten copies of the sentence make the line long enough that it is still being typed when
        // the screen is first read.
        string line = string.Concat(Enumerable.Repeat("The police are asking questions about us. ", 10)) + "Our heat is close to the limit, boss.";
        StatePlayer.NearHeatSpeech = "[Bane]" + line + "[Iris]A vacation would cool things down.";
        play.Load("PrototypeMenu");
        // The speaker's name is shown above the line, and the speaker's portrait appears as
        // "(Bane)".
        Assert.Contains("Bane\nThe police are asking", play.Screen);
        Assert.Contains("(Bane)", play.Screen);
        Assert.DoesNotContain("close to the limit, boss.", play.Screen);
        // OK is hidden until the current line has been typed out in full.
        Assert.False(play.Shows(Speech + "/ButtonOK"));
        play.Do("tap");
        Assert.Contains("close to the limit, boss.", play.Screen);
        // The button reads NEXT while more lines follow and OK on the last line, as checked
        // further down.
        Assert.Contains(Speech + "/ButtonOK]\nNEXT\n", play.Screen);
        play.Do("click " + Speech + "/ButtonOK", "tap");
        Assert.Contains("(Iris)", play.Screen);
        Assert.Contains("A vacation would cool things down.", play.Screen);
        Assert.Contains(Speech + "/ButtonOK]\nOK\n", play.Screen);
        play.Do("click " + Speech + "/ButtonOK", "wait 1");
        Assert.False(play.Shows(Speech));
        Assert.True(play.Shows("MainMenu/Home/Agents"));

        // A tap while the box is still opening leaves its line to be typed.
        StatePlayer.MainMenuManager.CanvasDialog.DialogSpeech.Show("[Iris]Pack your bags.");
        play.Do("tap");
        Assert.Contains("Iris\nPack your bags.", play.Screen);
        Assert.Equal("", play.Errors);
    }

    [Fact]
    public void NamingTheAgencyKeepsTheOldNameWhenLeftEmptyAndSavesAndShowsTheNewOne()
    {
        Play play = Home(1000);
        // The [InsertAgencyName] tag after the last line opens the naming dialog once the speech
        // has been read.
        StatePlayer.MissionSpeech = "[Bane]What do we call ourselves?[InsertAgencyName]";
        play.Load("PrototypeMenu");
        ReadSpeech(play);
        play.Do("wait 1");
        const string field = "MainMenu/CanvasDialog/DialogInputName/AgencyName";
        // The field is filled in beforehand with the current name.
        Assert.Contains("<" + field + ": My Agency>", play.Screen);
        // Submitting an empty field keeps the old name rather than clearing it.
        play.Do("type " + field);
        Assert.Equal("My Agency", PlayerData.AgencyName);
        play.Do("type " + field + " Shadow Works", "click MainMenu/CanvasDialog/DialogInputName/OK", "wait 1", "tap");
        Assert.Contains("Shadow Works. Good.", play.Screen);
        // The new name is saved under the "agencyname" key as well as shown in the next line.
        Assert.Equal("Shadow Works", PlayerPrefs.GetString("agencyname", ""));
    }

    [Fact]
    public void TheNewspaperCanBeSharedAsAScreenshotAndATapClosesIt()
    {
        Play play = Home(1000);
        StatePlayer.NewsHeadline = "Valtoria embassy finds its secrets in the morning papers";
        play.Load("PrototypeMenu");
        Assert.Contains("(NewsPhoto)", play.Screen);
        play.Do("click MainMenu/CanvasOver/ShareButton");
        // The screenshot is written into the play folder under the share manager's file name, and
        // its text holds the headline.
        string shot = Path.Combine(play.Folder, StatePlayer.ShareManager.ScreenShootName);
        Assert.Contains("Valtoria embassy finds its secrets", File.ReadAllText(shot));
        // Sharing must ask Android to send that file as a JPEG stream.
        Assert.Contains("startActivity android.content.Intent(action=ACTION_SEND, android.content.Intent.EXTRA_STREAM=android.net.Uri.parse(file://" + shot + "), type=image/jpeg)", play.Printed);
        play.Do("click MainMenu/CanvasDialog/Newspaper/Area", "wait 1");
        Assert.False(play.Shows("MainMenu/CanvasDialog/Newspaper"));
        Assert.True(play.Shows("MainMenu/Home/Agents"));
        // Closing the paper clears the headline, so it does not come back on the next visit.
        Assert.Equal("", StatePlayer.NewsHeadline);
    }

    [Fact]
    public void TheRosterSortsByEachColumnOneWayThenTheOther()
    {
        // Cid: level 1, $170, Hitman. Ann: level 3, $180, Swindler. Bob: level 2, $220,
        // Investigator.
        Play play = Home(1000, Agent("Cid", AgentType.Hitman, 1, 170), Agent("Ann", AgentType.Swindler, 3, 180),
            Agent("Bob", AgentType.Investigator, 2, 220));
        play.Do("click MainMenu/Home/Agents");
        Assert.Equal("Ann,Bob,Cid", Roster());
        // The salary total is 170 + 180 + 220 = 570.
        Assert.Contains("AGENTS\n3\nSALARIES $\n570", play.Screen);
        // Pairs of a column and the order expected after clicking its header. A second click on
        // the same column reverses the order; for example, Salary first gives Cid (170), Ann
        // (180), Bob (220), then the reverse.
        string[] sorted = { "Name", "Ann,Bob,Cid", "Name", "Cid,Bob,Ann", "Level", "Cid,Bob,Ann", "Level", "Ann,Bob,Cid",
            "Salary", "Cid,Ann,Bob", "Salary", "Bob,Ann,Cid", "Job", "Bob,Ann,Cid", "Job", "Cid,Ann,Bob" };
        for (int i = 0; i < sorted.Length; i += 2)
        {
            play.Do("click MainMenu/AgentList/ListContent/Header" + sorted[i]);
            Assert.Equal(sorted[i + 1], Roster());
        }
    }

    [Fact]
    public void AnAgentsDetailsShowTheirPictureAndStatsAndStepThroughTheRoster()
    {
        AgentData bob = Agent("Bob", AgentType.Investigator, 2, 170);
        // Fixed face parts make the portrait predictable: hair ID 1 shows as FemaleHair2, and
        // parts set to 0 show as number 1.
        bob.Custom.HairID = 1;
        bob.Custom.BrowID = bob.Custom.EyesID = bob.Custom.BeardID = bob.Custom.DetailsID = 0;
        Play play = Home(1000, Agent("Ann", AgentType.Swindler, 3, 180), bob);
        // With the roster sorted by name, the second row is Bob.
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/ListContent/Agent(Clone)#2");
        Assert.Contains("(FemaleHair2)\n(FemaleBrow1)\n(FemaleEyes1)\n(FemaleLips1)\n(FemaleDetails1)\nBob Doe\nLevel 2 Investigator", play.Screen);
        Assert.Contains("BRAIN\n" + bob.Stat.Brain + "\n", play.Screen);
        Assert.Contains("$170/Week", play.Screen);
        // Next from the last agent wraps around to the first, and the step after that returns to
        // Bob.
        play.Do("click MainMenu/AgentDetails/Next");
        Assert.Contains("Ann Doe\nLevel 3 Swindler", play.Screen);
        play.Do("click MainMenu/AgentDetails/Next");
        Assert.Contains("Bob Doe", play.Screen);
        play.Do("click MainMenu/AgentDetails/Prev");
        Assert.Contains("Ann Doe", play.Screen);
        Assert.Equal(AgentState.Idle, StatePlayer.MainMenuManager.AgentDetails.AgentObject.State);

        // A stat with no points of its own shows its item's bonus with an empty bar.
        AgentData ann = PlayerData.PlayerAgent[0];
        ann.Stat.Brain = 0;
        ann.Items[0] = PlayerData.ItemData.First(i => i.BuffType == AgentStatType.Brain).Clone();
        play.Do("click MainMenu/AgentDetails/Next", "click MainMenu/AgentDetails/Prev");
        // With zero Brain of her own, Ann's value shows the item's bonus while both bars read 0%.
        Assert.Contains("(Brain 0%)\nBRAIN\n" + ann.Items[0].BuffAmount + "\n(Bonus 0%)\n", play.Screen);
    }

    [Fact]
    public void HiringAnApplicantPaysTheSalaryAndMovesThemToTheRosterUntilTheMoneyRunsOut()
    {
        Play play = Home(0);
        AgentData first = PlayerData.ApplicantAgent[0], second = PlayerData.ApplicantAgent[1];
        // Money set to one salary plus 10 pays for exactly one hire and leaves 10 behind, which
        // the second hire below cannot meet.
        PlayerData.Money = first.Salary + 10;
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/Recruit");
        Assert.Contains(first.FullName + "\n", play.Screen);
        // Four applicants are waiting, and the counter follows Next and Prev.
        Assert.Contains("AGENT APPLICANTS 1/4", play.Screen);
        play.Do("click MainMenu/AgentDetails/Next");
        Assert.Contains(second.FullName + "\n", play.Screen);
        Assert.Contains("AGENT APPLICANTS 2/4", play.Screen);
        play.Do("click MainMenu/AgentDetails/Prev", "click MainMenu/AgentDetails/ButtonHire");
        Assert.Contains("Are you sure want to hire " + first.FullName + " for $" + first.Salary, play.Screen);
        play.Do("click " + Box + "/ContentHireConf/Yes", "wait 1");
        Assert.Equal(10, PlayerData.Money);
        Assert.Equal(first.FullName, Assert.Single(PlayerData.PlayerAgent).FullName);
        Assert.Equal(3, PlayerData.ApplicantAgent.Count);
        // A hire is saved at once: the agent is moved from the applicant key to the player key,
        // and the money is saved as well.
        Assert.Contains(first.FullName, PlayerPrefs.GetString("playeragent", ""));
        Assert.DoesNotContain(first.FullName, PlayerPrefs.GetString("applicantagent", ""));
        Assert.Equal(10, PlayerPrefs.GetInt("money", 0));
        // After the hire, the screen moves on to the first of the three applicants left.
        Assert.Contains("AGENT APPLICANTS 1/3", play.Screen);

        play.Do("click MainMenu/AgentDetails/ButtonHire");
        Assert.Contains("You don't have enough money", play.Screen);
        play.Do("click " + Box + "/ContentOK/OK");
        Assert.False(play.Shows(Box));
        Assert.Single(PlayerData.PlayerAgent);
    }

    [Fact]
    public void FiringAnAgentAfterConfirmingRemovesAndSavesIt()
    {
        Play play = Home(1000, Agent("Ann", AgentType.Swindler, 3, 180), Agent("Bob", AgentType.Investigator, 2, 170));
        // Row 1 is Ann once the roster is sorted by name.
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/ListContent/Agent(Clone)#1",
            "click MainMenu/AgentDetails/ButtonFire");
        Assert.Contains("Are you sure want to fire Ann Doe ?", play.Screen);
        play.Do("click " + Box + "/ContentFireConf/Yes", "wait 1");
        Assert.Equal("Bob", Assert.Single(PlayerData.PlayerAgent).FirstName);
        Assert.DoesNotContain("Ann Doe", PlayerPrefs.GetString("playeragent", ""));
        // After the firing, the details screen moves on to the remaining agent.
        Assert.Contains("Bob Doe\n", play.Screen);
    }

    [Fact]
    public void PromotingAnAgentShowsTheGainsOnceTheTutorialHasShownTheWayAndNeedsTheMoney()
    {
        // Both agents are ready for promotion, but the $100 pays for only one promotion.
        Play play = Home(100, Agent("Ann", AgentType.Swindler, 1, 180, true), Agent("Bob", AgentType.Investigator, 3, 170, true));
        // The LevelUp tutorial is reset to unplayed so that its hint shows on the details screen.
        PlayerData.TutorialData[TutorialType.LevelUp].Status = TutorialDataStatus.Unplayed;
        AgentData ann = PlayerData.PlayerAgent[0];
        AgentStat before = ann.Stat.Clone();
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/ListContent/Agent(Clone)#2", "wait 1");
        Assert.Contains("Ann Doe\n", play.Screen);
        // A level 1 agent costs $50 to promote.
        Assert.Contains("COST\n$50\nLEVEL UP READY", play.Screen);
        Assert.Contains("This agent has gained enough experience for a promotion.", play.Screen);
        // The tap dismisses the hint, and the promotion is then started through the tutorial's own
        // Promote button.
        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Promote");
        Assert.Contains("Are you sure want to promote Ann Doe for $50 ?", play.Screen);
        play.Do("click " + Box + "/ContentPromote/Yes", "wait 1");
        // The screen shows each gain as the difference between the new stat and the old one.
        Assert.Contains("Level 2 Swindler\nLETHALITY\n+" + (ann.Stat.Lethality - before.Lethality) + "\n", play.Screen);
        Assert.True(ann.Stat.Charm > before.Charm);
        // 100 − 50 leaves 50, and the same amount is saved under "money".
        Assert.Equal(50, PlayerData.Money);
        Assert.Equal(50, PlayerPrefs.GetInt("money", 0));
        Assert.Contains("level=\"2\" firstname=\"Ann\"", PlayerPrefs.GetString("playeragent", ""));
        // Finishing the promotion also saves the LevelUp tutorial's new status.
        Assert.Contains("<tutorial id=\"4\" status=\"2\" />", PlayerPrefs.GetString("tutorialdata", ""));
        play.Do("wait 1", "tap", "wait 1");
        Assert.Contains("Ann Doe\nLevel 2 Swindler", play.Screen);

        // Once the tutorial has been played, its hint does not come back; Bob then cannot be
        // promoted with the $50 left.
        play.Do("click MainMenu/AgentDetails/Next", "click MainMenu/AgentDetails/LevelUpObj/Promote");
        Assert.DoesNotContain("This agent has gained", play.Screen);
        Assert.Contains("You don't have enough money", play.Screen);
        Assert.Equal(3, PlayerData.PlayerAgent[1].Level);
    }

    [Fact]
    public void TheShopSellsAnItemForTheChosenSlotReplacesItAndRefusesLockedOnes()
    {
        Play play = Home(1000, Agent("Ann", AgentType.Swindler, 1, 180));
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/ListContent/Agent(Clone)");
        // A shop closed before its items came has none to clear.
        StatePlayer.MainMenuManager.CanvasDialog.DialogShop.Show();
        StatePlayer.MainMenuManager.CanvasDialog.DialogShop.Close();
        play.Do("wait 1", "click MainMenu/AgentDetails/Item1");
        Assert.Equal("", play.Errors);
        Assert.Contains("Notebook\n+2 Brain\n$100\n", play.Screen);
        // Moving between tabs and back must leave the Charm list showing its items.
        play.Do("click " + Shop + "/HeaderCharm", "click " + Shop + "/HeaderBrain", "click " + Shop + "/HeaderCharm");
        Assert.Contains("Silk Tie\n+2 Charm\n$100\n", play.Screen);
        // A locked item reads "Locked" instead of a price.
        Assert.Contains("(DiamondRing)\nLocked\n[", play.Screen);
        // Clicking the locked second item opens no purchase box.
        play.Do("click " + Shop + "/ContentCharm/Item(Clone)#2");
        Assert.False(play.Shows(Box));

        play.Do("click " + Shop + "/ContentCharm/Item(Clone)#1");
        Assert.Contains("Are you sure want to buy Silk Tie for $100 ?", play.Screen);
        play.Do("click " + Box + "/ContentConfirmBuy/Yes", "wait 1");
        Assert.Equal(900, PlayerData.Money);
        // The bought Silk Tie goes into slot 0, as ID 2, and is saved in the agent's XML.
        Assert.Equal(2, PlayerData.PlayerAgent[0].Items[0].ID);
        Assert.Contains("(SilkTie)", play.Screen);
        Assert.Contains("<item id=\"2\" />", PlayerPrefs.GetString("playeragent", ""));

        play.Do("click MainMenu/AgentDetails/Item1", "click " + Shop + "/HeaderCharm");
        // The equipped item shows "EQUIPPED" in place of its price.
        Assert.Contains("Silk Tie\n+2 Charm\nEQUIPPED", play.Screen);
        play.Do("click " + Shop + "/HeaderBrain", "click " + Shop + "/ContentBrain/Item(Clone)#1");
        // Buying for a slot that is already filled asks to replace the item there, at the new
        // item's price.
        Assert.Contains("replace Silk Tie with Notebook for $100 ?", play.Screen);
        play.Do("click " + Box + "/ContentConfirmBuy/Yes", "wait 1");
        Assert.Equal(800, PlayerData.Money);
        Assert.Equal(1, PlayerData.PlayerAgent[0].Items[0].ID);
        // 900 − 100 = 800, and it is saved at once.
        Assert.Equal(800, PlayerPrefs.GetInt("money", 0));
    }

    [Fact]
    public void BackClosesEachScreenAndBoxInTurnAndHomeLeavesToTheFrontMenuSaving()
    {
        Play play = Home(1000, Agent("Ann", AgentType.Swindler, 1, 180));
        play.Do("click MainMenu/Home/Agents", "click MainMenu/AgentList/ListContent/Agent(Clone)", "click MainMenu/AgentDetails/Item1");
        Assert.True(play.Shows(Shop));
        // Back closes only the topmost layer each time: first the shop, then the confirmation box.
        play.Do("back");
        Assert.False(play.Shows(Shop));
        play.Do("click MainMenu/AgentDetails/ButtonFire", "back");
        Assert.False(play.Shows(Box));
        // Answering No closes the box and keeps the agent.
        play.Do("click MainMenu/AgentDetails/ButtonFire", "click " + Box + "/ContentFireConf/No");
        Assert.False(play.Shows(Box));
        Assert.Single(PlayerData.PlayerAgent);
        play.Do("click MainMenu/CanvasOver/BackButton", "wait 1");
        Assert.True(play.Shows("MainMenu/AgentList"));
        Assert.False(play.Shows("MainMenu/AgentDetails"));
        // Back from the applicants returns to the roster, and back from there returns home.
        play.Do("click MainMenu/AgentList/Recruit", "wait 1", "back");
        Assert.True(play.Shows("MainMenu/AgentList"));
        play.Do("back");
        Assert.True(play.Shows("MainMenu/Home/Agents"));
        // Money changed just before leaving must be in the saved PlayerPrefs file once the front
        // menu has loaded.
        PlayerData.Money = 4321;
        play.Do("back", "wait 2");
        Assert.Equal("PrototypeFrontMenu", Engine.SceneName);
        Assert.Contains("\"money\": 4321", File.ReadAllText(Path.Combine(play.Folder, "PlayerPrefs.json")));
    }
}
