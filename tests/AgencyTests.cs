/*
 * Drives the agency's Home screen end to end. Each test builds a save through Play.Saved with a
 * setup callback, loads a scene, scripts taps, waits, key presses and slider moves through
 * Play.Do, and then checks three things: the rendered text in Play.Screen, the in-memory
 * PlayerData, and what was written to PlayerPrefs. AtHome and AfterMission are the two ways in.
 * AtHome continues from the front menu straight to Home; AfterMission first finishes a won side
 * mission. The static StatePlayer fields (LastState, SelectedAgents, SelectedMission) are set
 * after the save is built and before Load, so the loaded scene starts from them. Several tests
 * lean on numbers shown by others, such as the $1000 a fresh save holds and fame 55 for rank 2.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Running the agency from Home: funders and bribes, vacations, heat, the weeks and their money,
/// the agency's rank, game over, the tutorials, achievements, the debug keys, music and analytics.
/// </summary>
public class AgencyTests
{
    /// <summary>A saved game (its tutorials played unless the setup says otherwise) continued
    /// from the front menu to Home.</summary>
    private static Play AtHome(Action setup = null)
    {
        // Unlocks outlive a save; this player has none yet.
        Play play = Play.Saved(() =>
        {
            PlayerData.AchievementManager.DeleteData();
            if (setup != null) setup();
        });
        // FrontMenu as the last state makes the menu scene open as a continue from the front menu.
        // The one-second wait lets its opening settle before callers read the screen.
        StatePlayer.LastState = PlayerState.FrontMenu;
        play.Load("PrototypeMenu");
        play.Do("wait 1");
        return play;
    }

    /// <summary>A side mission won by a strong agent, back at the menu with its result.</summary>
    private static Play AfterMission(Action setup)
    {
        Play play = Play.Saved(() =>
        {
            PlayerData.AchievementManager.DeleteData();
            // The agent from Hire(99) is the one that index 0 in SelectedAgents refers to below.
            Play.Hire(99);
            setup();
        });
        StatePlayer.SelectedAgents.Add(0);
        StatePlayer.SelectedMission = 0;
        // MainMenu as the last state makes the menu scene come back with the mission's result once
        // the mission scene ends.
        StatePlayer.LastState = PlayerState.MainMenu;
        play.Load("PrototypeMission");
        play.PlayMission();
        // The Log click and twelve seconds carry the mission through to its result. The assert
        // stops here if the completion dialog never appeared, before any caller goes on.
        play.Do("click Mission/Log", "wait 12");
        Assert.True(play.Shows("MainMenu/CanvasDialog/DialogMissionComplete/OKButton"));
        return play;
    }

    private static FunderData Funder(int id)
    {
        // First throws when no funder has the id, so a wrong id fails the test at once instead of
        // returning null.
        return PlayerData.FunderData.First(f => f.ID == id);
    }

    private static string[] FunderRows()
    {
        // Reads the names in the list's current row order, so each call reflects the latest sort.
        return StatePlayer.MainMenuManager.FunderMenu.MenuList.Items.Select(i => i.NameText.text).ToArray();
    }

    [Fact]
    public void FundersListTheUnlockedSortedThreeWaysAndShowTiersAndRewards()
    {
        Play play = AtHome(() =>
        {
            for (int id = 0; id <= 5; id++) Funder(id).Status = FunderStatus.Unlocked;
            Funder(0).Affection = 50;
            Funder(1).Affection = 20;
        });
        play.Do("click MainMenu/Home/Funds", "wait 1");
        // The list opens with the two funders that were given affection ahead of the four at their
        // starting value.
        Assert.Equal(new[] { "City Hall", "Harbor Union" }, FunderRows().Take(2));
        Assert.Equal(6, FunderRows().Length);
        // This name must stay off the screen while only ids 0 to 5 are unlocked.
        Assert.DoesNotContain("Volk Arms", play.Screen);
        // The affection column: each funder's bar shows its share of the most affection.
        Assert.Contains("City Hall\n$450/Week\n(Fill 50%)", play.Screen);
        Assert.Contains("Harbor Union\n$250/Week\n(Fill 20%)", play.Screen);

        // Name sorts A to Z, and Funds puts the smallest weekly pay first, with City Hall's $450
        // last. Name clicked a second time then gives Z to A, even though Funds was used in
        // between.
        play.Do("click MainMenu/FunderMenu/MenuList/HeaderName");
        Assert.Equal(new[] { "City Hall", "Harbor Union", "Museum Trust", "Nova Labs", "Silver Cabs", "The Daily Ledger" }, FunderRows());
        play.Do("click MainMenu/FunderMenu/MenuList/HeaderFunds");
        Assert.Equal(new[] { "Silver Cabs", "The Daily Ledger", "Museum Trust", "Nova Labs", "Harbor Union", "City Hall" }, FunderRows());
        play.Do("click MainMenu/FunderMenu/MenuList/HeaderName");
        Assert.Equal("The Daily Ledger", FunderRows()[0]);
        // Affection sorts least first, so the last two rows are the union at 20 and City Hall at
        // 50. Rows is kept so the wrap-around below can be checked against the first row.
        play.Do("click MainMenu/FunderMenu/MenuList/HeaderAffection");
        string[] rows = FunderRows();
        Assert.Equal(new[] { "Harbor Union", "City Hall" }, rows.Skip(4));

        // Details follow the list's order; City Hall's associate tier has brought its item.
        play.Do("click MainMenu/FunderMenu/MenuList/ItemParent/Funder(Clone)#6", "wait 1");
        Assert.Contains("City Hall\nThe mayor's office. It pays to keep the streets quiet.\nASSOCIATE\n$450/Week", play.Screen);
        Assert.Contains("(PoliceRadio)", play.Screen);
        Assert.Equal(ItemStatus.Unlocked, PlayerData.ItemData.First(i => i.ID == 8).Status);
        // Prev from City Hall shows the union, the row before it. Two Next presses then pass City
        // Hall and wrap from the last row to rows[0].
        play.Do("click MainMenu/FunderMenu/MenuDetails/Prev");
        Assert.Contains("Harbor Union", play.Screen);
        Assert.Contains("ACQUAINTANCE\n$250/Week", play.Screen);
        Assert.Contains("(Locked)", play.Screen);
        play.Do("click MainMenu/FunderMenu/MenuDetails/Next", "click MainMenu/FunderMenu/MenuDetails/Next");
        Assert.Contains(rows[0], play.Screen);
        // The first back returns to the full six-row list, the second back to Home.
        play.Do("back", "wait 1");
        Assert.Equal(6, FunderRows().Length);
        play.Do("back", "wait 1");
        Assert.True(play.Shows("MainMenu/Home"));
    }

    [Fact]
    public void ABribeSpendsTheSlidersShareAndRaisesAffectionToItsCapUnlockingTheReward()
    {
        Play play = AtHome(() => PlayerData.Money = 5000);
        play.Do("click MainMenu/Home/Funds", "wait 1", "click MainMenu/FunderMenu/MenuList/ItemParent/Funder(Clone)#2", "wait 1");
        Assert.Contains("Harbor Union", play.Screen);
        play.Do("click MainMenu/FunderMenu/MenuDetails/Bribe");
        Assert.Contains("Select the amount of money you want to send to improve relation with Harbor Union?", play.Screen);
        // The slider at 1 selects all of the $5000 held.
        play.Do("slide MainMenu/CanvasDialog/DialogBribe/MoneySlider 1");
        Assert.Contains("$5000", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogBribe/Send", "wait 1");
        // The bribe lifts the union's affection to the cap of 100, not beyond. That makes it an
        // ally at $550 a week, and the Home figures become $0 held and $750 coming in per week.
        Assert.Contains("ALLY\n$550/Week", play.Screen);
        Assert.Contains("(WorldCruise)", play.Screen);
        Assert.Contains("$0\nPER WEEK\n$750", play.Screen);
        Assert.Equal(100, Funder(1).Affection);
        // Money and funder data are saved as soon as the bribe is sent, without waiting for a week
        // to end.
        Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
        Assert.Contains("<funder id=\"1\" status=\"1\" affection=\"100\" />", PlayerPrefs.GetString("funderdata", ""));

        // The ally reward, the cruise, now shows among the vacations.
        play.Do("back", "wait 1", "back", "wait 1", "click MainMenu/Home/Vacation", "wait 1");
        Assert.Contains("World Cruise", play.Screen);
    }

    [Fact]
    public void AVacationPaysItsCostLetsWeeksPassAndCoolsTheHeat()
    {
        string[] applicants = null;
        Play play = AtHome(() =>
        {
            // Heat 100 is below the 150 that the vacation takes off, so the end value checks that
            // heat stops at 0. Giving every mission to the union means the missions left undone
            // during the vacation count against it.
            PlayerData.Heat = 100;
            Funder(0).Affection = 100;
            Funder(1).Affection = 50;
            PlayerData.VacationData.First(v => v.ID == 1).Status = VacationItemStatus.Unlocked;
            PlayerData.VacationData.First(v => v.ID == 15).Status = VacationItemStatus.Unlocked;
            foreach (MissionData mission in PlayerData.MissionData) mission.FunderID = 1;
            // The applicant names are recorded here so the test can show the weekly change
            // replaced them.
            applicants = PlayerData.ApplicantAgent.Select(a => a.FullName).ToArray();
        });
        play.Do("click MainMenu/Home/Vacation", "wait 1");
        // The second card is the Mountain Lodge: two weeks, $400, and 150 heat off.
        Assert.Contains("Mountain Lodge\n2 Week\nCOST $\n400\nHEAT -\n150", play.Screen);
        play.Do("click MainMenu/VacationMenu/MenuList/Cards/Vacation(Clone)#2", "click MainMenu/VacationMenu/ButtonTakeVacation");
        Assert.Contains("Weeks Remaining", play.Screen);
        play.Do("wait 2");
        Assert.Contains("Vacation Completed", play.Screen);
        // Two weeks of City Hall as an ally and the union, cooled to an acquaintance by the
        // missions left undone: 1000 - 400 + 2 x (650 + 250).
        Assert.Contains("$2400\nPER WEEK\n$900\nWeek 3, Year 1", play.Screen);
        Assert.Equal(0, PlayerData.Heat);
        Assert.True(Funder(1).Affection < 50);
        // Vacation 15 relocks as the union falls below ally, so the list checked at the end no
        // longer offers the cruise.
        Assert.Equal(VacationItemStatus.Locked, PlayerData.VacationData.First(v => v.ID == 15).Status);
        // The passing weeks bring three distinct missions and a new set of applicants.
        Assert.Equal(3, PlayerData.MissionData.Select(m => m.ID).Distinct().Count());
        Assert.NotEqual(applicants, PlayerData.ApplicantAgent.Select(a => a.FullName).ToArray());
        // Week and money are saved as the weeks end, matching the screen: week 3 and $2400.
        Assert.Equal(3, PlayerPrefs.GetInt("week", 0));
        Assert.Equal(2400, PlayerPrefs.GetInt("money", 0));

        play.Do("back", "wait 1");
        Assert.True(play.Shows("MainMenu/Home"));
        // Home shows the three new missions as active.
        Assert.Equal(3, StatePlayer.MainMenuManager.ActiveMissions.Count);
        play.Do("click MainMenu/Home/Vacation", "wait 1");
        Assert.DoesNotContain("World Cruise", play.Screen);
    }

    [Fact]
    public void FameAtTheCapAfterAMissionRaisesTheAgencyAndShowsWhatItUnlocks()
    {
        // 54 is one short of the fame 55 that the debug-key test saves alongside rank 2, so any
        // fame the won mission brings raises the agency's rank.
        Play play = AfterMission(() => PlayerData.Agency.Fame = 54);
        play.Do("click MainMenu/CanvasDialog/DialogMissionComplete/OKButton", "wait 2");
        Assert.Contains("New Agency Rank: Licensed Agency\nYou can now recruit level 2 agents.\nMax Heat increased to 300.", play.Screen);
        // The tap moves from the rank text to the reveal of unlocks, and five seconds let every
        // card appear.
        play.Do("tap", "wait 5");
        const string unlocks = "(NightGoggles)\n(Laptop)\nNEW ITEMS IN THE SHOP\n(MountainLodge)\nNEW VACATIONS\n(NovaLabs)\n(DailyLedger)\n(MuseumTrust)\n(SilverCabs)\nNEW FUNDERS";
        Assert.Contains(unlocks, play.Screen);
        Assert.Equal(2, PlayerPrefs.GetInt("agencylevel", 0));
        // The unlocks are applied to the data and saved, not only shown: funders 2 to 5, item 4
        // and vacation 1.
        Assert.All(new[] { 2, 3, 4, 5 }, id => Assert.Equal(FunderStatus.Unlocked, Funder(id).Status));
        Assert.Contains("<item id=\"4\" status=\"1\" />", PlayerPrefs.GetString("itemdata", ""));
        Assert.Contains("<vacation id=\"1\" status=\"1\" />", PlayerPrefs.GetString("vacationdata", ""));
        // Shown again, the reveal holds each card once.
        StatePlayer.MainMenuManager.CanvasDialog.DialogAgencyLvUp.Show();
        // The same wait, tap and wait as the first showing, so each card would appear twice if the
        // reveal kept the old cards.
        play.Do("wait 2", "tap", "wait 5");
        Assert.Contains("Licensed Agency\n" + unlocks, play.Screen);
        // The last tap closes the dialog.
        play.Do("tap", "wait 2");
        Assert.False(play.Shows("MainMenu/CanvasDialog/DialogAgencyLvUp"));
    }

    [Fact]
    public void FullHeatWarnsWithItsSoundAndTheRaidCostsMoneyAndHeat()
    {
        // 150 fills the heat of a rank-1 agency; the rank-up text shows the limit rising to 300
        // only at rank 2.
        Play play = AtHome(() => PlayerData.Heat = 150);
        MusicManager music = StatePlayer.MusicManager;
        Assert.Contains("(CityRed)", play.Screen);
        Assert.Contains("MAXIMUM HEAT! The police are onto the agency. Tap to face it.", play.Screen);
        Assert.True(music.SFXWarning.isPlaying);
        // Under the warning the background music is lowered to 0.1, under the raid speeches to
        // 0.2, and it goes back to 1 once Home shows again.
        Assert.Equal(0.1f, music.BGMSpyDemise.volume);
        // Reaching full heat counts one step toward the PublicEnemy achievement.
        Assert.Equal(1, PlayerData.AchievementManager.Achievements[AchID.PublicEnemy].CurrentProgress);

        play.Do("click MainMenu/Warning", "wait 1");
        Assert.False(music.SFXWarning.isPlaying);
        Assert.Contains("Too much heat! The police raided our office.", play.Screen);
        Assert.Equal(0.2f, music.BGMSpyDemise.volume);
        Assert.True(PlayerData.Heat < 150);
        Assert.True(PlayerData.Money < 1000);
        // The raid's loss is saved at once.
        Assert.Equal(PlayerData.Money, PlayerPrefs.GetInt("money", 0));
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        // The total lost is the $1000 a fresh save holds minus what is left after the raid.
        Assert.Contains("We've lost a total of $" + (1000 - PlayerData.Money), play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.Contains("(CityBlue)", play.Screen);
        Assert.Equal(1f, music.BGMSpyDemise.volume);
    }

    [Fact]
    public void HeatCrossingFourFifthsOnAMissionBringsBanesWarning()
    {
        // Four fifths of the 150 limit is 120, so starting at 110 the mission's heat crosses that
        // line.
        Play play = AfterMission(() => PlayerData.Heat = 110);
        // The warning comes only after the result and the newspaper are dismissed.
        play.Do("click MainMenu/CanvasDialog/DialogMissionComplete/OKButton", "wait 2", "click MainMenu/CanvasDialog/Newspaper/Area", "wait 3");
        Assert.Contains("The police are asking questions about us. Our heat is close to the limit.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.Contains("A vacation would cool things down.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.True(play.Shows("MainMenu/Home"));
        // The pending speech is cleared, so the warning does not play again on the next visit to
        // Home.
        Assert.Equal(string.Empty, StatePlayer.NearHeatSpeech);
    }

    /// <summary>An agency whose funders have turned away: one agent's salary and nothing in.</summary>
    private static void Broke(int money, int weeksInDebt)
    {
        PlayerData.Money = money;
        // GameOverCount counts the weeks in a row that ended in debt; the game ends when it
        // reaches four.
        PlayerData.GameOverCount = weeksInDebt;
        foreach (FunderData funder in PlayerData.FunderData) funder.Affection = -20;
        PlayerData.PlayerAgent.Add(AgentUtility.RandomizeAgentData(1, 1));
    }

    [Fact]
    public void AWeekEndingInDebtStartsTheCountdownWithIrisWarning()
    {
        Play play = AtHome(() => Broke(100, 0));
        int salary = PlayerData.PlayerAgent[0].Salary;
        // With nothing coming in, the weekly line is minus the one salary.
        Assert.Contains("PER WEEK\n-$" + salary, play.Screen);
        play.Do("click MainMenu/Home/Vacation", "wait 1", "click MainMenu/VacationMenu/ButtonTakeVacation", "wait 2");
        Assert.Equal(-salary, PlayerData.Money);
        // One week in debt moves the count from 0 to 1.
        Assert.Equal(1, PlayerData.GameOverCount);
        play.Do("back", "wait 2");
        Assert.Contains("We ended the week in debt. Nobody lends money to a spy agency.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.Contains("If we are still in debt four weeks running, we close.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        // Four weeks minus the one already spent in debt leaves 3.
        Assert.Contains("MISSIONS\n3 Weeks Left", play.Screen);
        Assert.Equal(1, PlayerData.AchievementManager.Achievements[AchID.UpsideDown].CurrentProgress);
    }

    [Fact]
    public void TheFourthWeekInDebtEndsTheGameAndATapLeavesWithoutASave()
    {
        Play play = AtHome(() => Broke(100, 3));
        // Three weeks already spent in debt leaves 4 − 3 = 1.
        Assert.Contains("1 Week Left", play.Screen);
        play.Do("click MainMenu/Home/Vacation", "wait 1", "click MainMenu/VacationMenu/ButtonTakeVacation", "wait 2", "back", "wait 2");
        Assert.Contains("The money is gone, and nobody will fund us now.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.Contains("It was a good run. Pack up the office.", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogSpeech/ButtonOK", "wait 2");
        Assert.Contains("(CityRed)", play.Screen);
        Assert.Contains("GAME OVER. Your agency lasted:\n2 Week 1 Year", play.Screen);
        // The save still exists while the game-over screen shows. Only the tap deletes it and goes
        // back to the front menu, where Continue is then gone.
        Assert.True(SaveGameManager.HasSaveGame);
        play.Do("tap", "wait 2");
        Assert.Equal("PrototypeFrontMenu", Engine.SceneName);
        Assert.False(SaveGameManager.HasSaveGame);
        Assert.False(play.Shows("FrontMenu/Front/Continue"));
        // Game over unlocks RepoMan.
        Assert.Equal(AchievementStatus.Unlocked, PlayerData.AchievementManager.Achievements[AchID.RepoMan].Status);
    }

    [Fact]
    public void TheFirstLessonsTeachHiringAndSendingAndTheirGatesHoldUntilDone()
    {
        Play play = AtHome(() => { foreach (TutorialData tutorial in PlayerData.TutorialData) tutorial.Status = TutorialDataStatus.Unplayed; });
        play.Do("wait 1");
        Assert.Contains("Welcome to your new agency, director. Before anything else you need agents.", play.Screen);
        play.Do("tap", "wait 1");
        Assert.Contains("Tap AGENTS to see your team.", play.Screen);
        play.Do("click Tutorial/TutorialCanvas/Agents", "wait 2", "click Tutorial/TutorialCanvas/Recruit", "wait 2");
        Assert.Contains("Tap HIRE to take this applicant on.", play.Screen);
        // Backing out of the confirmation leaves no agent. The lesson holds the player on the
        // agent list until a hire is confirmed with Yes below.
        play.Do("click Tutorial/TutorialCanvas/ButtonHire", "wait 1", "back", "wait 1", "back", "wait 2", "back", "wait 1");
        Assert.Contains("You have no agent", play.Screen);
        Assert.True(play.Shows("MainMenu/AgentList"));
        play.Do("tap", "wait 1", "click MainMenu/AgentList/Recruit", "wait 2", "click MainMenu/AgentDetails/ButtonHire", "wait 1",
            "click MainMenu/CanvasDialog/DialogBox/ContentHireConf/Yes", "wait 2", "back", "wait 2", "back", "wait 2");
        Assert.Contains("Your agents earn money and fame on missions.", play.Screen);

        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Missions", "wait 2", "click Tutorial/TutorialCanvas/Mission1", "wait 2");
        Assert.Contains("Tap a slot to pick an agent for the mission.", play.Screen);
        // Backing out of the slot without picking anyone leaves it empty. The lesson then walks
        // the player to the agent list, and ButtonSend puts the agent in the slot.
        play.Do("click Tutorial/TutorialCanvas/Slots/Slot1", "wait 2", "back", "wait 1");
        Assert.Contains("No Agent Selected", play.Screen);
        play.Do("tap", "wait 1", "click MainMenu/AgentList/ListContent/Agent(Clone)/ButtonSend", "wait 2");
        Assert.Contains("Each mission tests one skill.", play.Screen);
        play.Do("tap", "wait 1");
        Assert.Contains("This is the chance that your agents come back alive.", play.Screen);
        play.Do("tap", "wait 1");
        Assert.Contains("Tap START MISSION when the team is ready.", play.Screen);
        play.Do("tap", "wait 1");
        // After the last tap the lesson manager is idle and Start can be reached. Lessons 0 to 2
        // are saved with status 2.
        Assert.Equal(TutorialManagerState.None, StatePlayer.TutorialManager.State);
        Assert.True(play.Shows("MainMenu/MissionMenu/Details/Start"));
        string saved = PlayerPrefs.GetString("tutorialdata", "");
        Assert.All(new[] { 0, 1, 2 }, id => Assert.Contains("<tutorial id=\"" + id + "\" status=\"2\" />", saved));
    }

    [Fact]
    public void TheVacationFunderAndPromotionLessonsPlayWhenTheirTimeComes()
    {
        Play play = AtHome(() =>
        {
            // Lessons 3 to 5 are reset to unplayed. The remaining setup arranges their triggers:
            // heat for the vacation lesson, $50 (too little for a vacation), an agent at exactly
            // NextExp (due for promotion), and the story moved on one step.
            foreach (int id in new[] { 3, 4, 5 }) PlayerData.TutorialData[id].Status = TutorialDataStatus.Unplayed;
            PlayerData.Heat = 100;
            PlayerData.Money = 50;
            AgentData agent = AgentUtility.RandomizeAgentData(1, 1);
            agent.Exp = agent.NextExp;
            PlayerData.PlayerAgent.Add(agent);
            PlayerData.MainMissionManager.NextMission();
        });
        play.Do("wait 1");
        Assert.Contains("Every mission raises the heat. When it is full the police strike back.", play.Screen);
        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Vacation", "wait 2");
        Assert.Contains("Pick a vacation and take it.", play.Screen);
        play.Do("click Tutorial/TutorialCanvas/ButtonTakeVacation", "wait 1");
        // With only $50 the vacation is refused, and the lesson waits on Home until a vacation is
        // taken.
        Assert.Contains("You don't have enough money", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogBox/ContentOK/OK", "wait 1", "back", "wait 1");
        Assert.Contains("We need to keep our heat down. Take a vacation!", play.Screen);
        // Money is raised outside the UI so that the retry can pay.
        PlayerData.Money = 500;
        play.Do("tap", "wait 1", "click MainMenu/VacationMenu/ButtonTakeVacation", "wait 3", "back", "wait 2");
        Assert.Contains("A funder now backs your agency.", play.Screen);

        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Funds", "wait 2");
        Assert.Contains("Tap a funder to see what they offer.", play.Screen);
        // The lifted rows go back to their list in their order.
        Assert.True(Engine.Click("Tutorial/TutorialCanvas/Funder(Clone)#2"));
        // A single Frame after Engine.Click, rather than a wait, checks that the rows are back
        // under ItemParent by the very next frame, in the list's order.
        Engine.Frame();
        Transform rows = StatePlayer.MainMenuManager.FunderMenu.MenuList.ItemParent;
        Assert.Equal(new[] { "City Hall", "Harbor Union" }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).GetComponent<FunderListItem>().NameText.text));
        play.Do("wait 2");
        Assert.Contains("Harbor Union", play.Screen);

        play.Do("back", "wait 2", "back", "wait 2", "click MainMenu/Home/Agents", "wait 2", "click MainMenu/AgentList/ListContent/Agent(Clone)", "wait 2");
        Assert.Contains("This agent has gained enough experience for a promotion.", play.Screen);
        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Promote", "wait 1");
        Assert.Contains("AGENT PROMOTION", play.Screen);
        // Finishing the last lesson unlocks To the T, which pops up with the promotion.
        Assert.Contains("To the T\nACHIEVEMENT UNLOCKED", play.Screen);
        Assert.All(PlayerData.TutorialData, t => Assert.Equal(TutorialDataStatus.Played, t.Status));
        Assert.DoesNotContain("status=\"0\"", PlayerPrefs.GetString("tutorialdata", ""));
    }

    [Fact]
    public void TheFunderLessonPutsTheRowsItLiftedBackWhenItsListCloses()
    {
        Play play = AtHome(() =>
        {
            PlayerData.TutorialData[TutorialManager.FunderID].Status = TutorialDataStatus.Unplayed;
            PlayerData.MainMissionManager.NextMission();
        });
        play.Do("tap", "wait 1", "click Tutorial/TutorialCanvas/Funds", "wait 2");
        Assert.True(play.Shows("Tutorial/TutorialCanvas/Funder(Clone)#2"));
        // The menu is switched off directly, with no back press, so the rows' return is shown to
        // follow the list closing, whatever closed it.
        StatePlayer.MainMenuManager.FunderMenu.gameObject.SetActive(false);
        Assert.False(play.Shows("Tutorial/TutorialCanvas/Funder(Clone)#2"));
        Assert.Equal(2, StatePlayer.MainMenuManager.FunderMenu.MenuList.ItemParent.childCount);
    }

    [Fact]
    public void AnAchievementPopsUpIsSavedAndShowsUnlockedInTheList()
    {
        Play play = AtHome();
        play.Do("click MainMenu/Home/Vacation", "wait 1", "click MainMenu/VacationMenu/ButtonTakeVacation", "wait 1");
        // Taking a vacation unlocks Lay Low at once, and it is saved as id 4 with progress 1.
        Assert.Contains("(AchLayLow)\nLay Low\nACHIEVEMENT UNLOCKED", play.Screen);
        Assert.Contains("<achievement id=\"4\" status=\"1\" progress=\"1\" />", PlayerPrefs.GetString("achievementdata", ""));
        // The route back to the front menu lets the achievement list be read from there.
        play.Do("wait 3", "back", "wait 2", "back", "wait 3", "click FrontMenu/Front/Achievements", "wait 1");
        Assert.Contains("UNLOCKED\n(AchLayLow)\nLay Low\nTake a vacation.", play.Screen);
        Assert.Contains("(Locked)\nRepo Man", play.Screen);
    }

    [Fact]
    public void TheDebugKeysChangeHeatMoneyFameRankAndTimeAndWipeTheSave()
    {
        Play play = AtHome();
        // From the fresh save: H raises heat to 100, M adds $1000 to make $2000 (saved at once), F
        // sets fame 10, and Comma halves the time scale.
        play.Do("key H Equals", "key M Equals", "key F Equals", "key Comma");
        Assert.Equal(100, PlayerData.Heat);
        Assert.Contains("$2000", play.Screen);
        Assert.Equal(2000, PlayerPrefs.GetInt("money", 0));
        Assert.Equal(10, PlayerData.Agency.Fame);
        Assert.Equal(0.5f, Time.timeScale);
        // Period restores the time scale to 1. L raises the rank to 2 and saves fame 55.
        play.Do("key Period", "key L Equals");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("agencylevel", 0));
        Assert.Equal(55, PlayerPrefs.GetInt("fame", 0));
        // The Minus keys undo each change: heat 0, money back to $1000, rank back to 1.
        play.Do("key H Minus", "key M Minus", "key L Minus");
        Assert.Equal(0, PlayerData.Heat);
        Assert.Equal(1000, PlayerData.Money);
        Assert.Equal(1, PlayerData.Agency.CurrentLevel);

        PlayerData.PlayerAgent.Add(AgentUtility.RandomizeAgentData(1, 1));
        SaveGameManager.SavePlayerAgent();
        string[] missions = PlayerData.MissionData.Select(m => m.ID).ToArray();
        // Five rounds of the Shift-held P and M keys clear the saved agents and replace the
        // missions.
        for (int i = 0; i < 5; i++) play.Do("key LeftShift P", "key LeftShift M");
        Assert.Empty(PlayerData.PlayerAgent);
        Assert.NotEqual(missions, PlayerData.MissionData.Select(m => m.ID).ToArray());
        // The save is wiped only on the fifth RightShift D press; four presses leave it in place.
        for (int i = 0; i < 4; i++) play.Do("key RightShift D");
        Assert.True(SaveGameManager.HasSaveGame);
        play.Do("key RightShift D");
        Assert.False(SaveGameManager.HasSaveGame);
    }

    [Fact]
    public void MusicFollowsTheScenesAndAnalyticsHearsTheSessionTheStoryAndEachMission()
    {
        // A new run: the analytics plug-in starts with the first scene that makes it.
        if (StatePlayer.Analytics != null) UnityEngine.Object.Destroy(StatePlayer.Analytics.gameObject);
        StatePlayer.Analytics = null;
        // Hire(10) gives the agent that the mission slot needs.
        Play play = Play.Saved(() => Play.Hire(10));
        play.Load("PrototypeFrontMenu");
        Assert.Contains("(analytics) session start", play.Printed);
        MusicManager music = StatePlayer.MusicManager;
        Assert.True(music.BGMSpyDemise.isPlaying);

        play.Do("click FrontMenu/Front/Continue", "wait 2");
        Assert.Contains("(analytics) event category=StoryProgress value=0", play.Printed);
        // The button-sound count taken here shows that the clicks below each play it.
        int buttons = music.SFXButton.PlayCount;
        play.Do("click MainMenu/Home/Missions", "wait 1", "click MainMenu/MissionMenu/Grid/Mission1", "wait 1",
            "click MainMenu/MissionMenu/Details/Slots/Slot1", "wait 1", "click MainMenu/AgentList/ListContent/Agent(Clone)/ButtonSend", "wait 1");
        Assert.True(music.SFXButton.PlayCount > buttons);
        play.Do("click MainMenu/MissionMenu/Details/Start", "wait 2");
        Assert.Equal("PrototypeMission", Engine.SceneName);
        // The mission start is reported with the first mission's ID as its action.
        Assert.Contains("(analytics) event category=TakeMission label=Pilihan action=" + PlayerData.MissionData[0].ID, play.Printed);
        Assert.False(music.BGMSpyDemise.isPlaying);
        Assert.True(music.BGMSpyJazz.isPlaying);
        Assert.Equal(1f, music.BGMSpyJazz.volume);
    }
}
