/*
 * Drives the game through its menu and mission scenes with scripted clicks, taps and waits, then
 * checks the screen's text, the saved prefs and the static player state. Saved builds a save with
 * hired agents and a rigged first side offer, and puts the story at a chosen main mission before
 * the menu loads. A test then runs Send, PlayMission, Results and ReadOn in that order, because
 * each one expects the screen the step before it leaves behind. PlayerData and StatePlayer are
 * static, so values captured before a mission can be compared with the same fields afterwards.
 * Story progress is read back through the "activemainmission" pref.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The mission board, a mission's team, its launch and results, and the story's main
/// missions from the first job to the trial's end, or in the full game the last mission and the
/// outro.</summary>
public class StoryTests
{
    /// <summary>
    /// These are scene object paths; the steps append child names to them, so renaming an object in
    /// the menu breaks every test that builds on that path.
    /// </summary>
    private const string Board = "MainMenu/MissionMenu/Grid";
    private const string Details = "MainMenu/MissionMenu/Details";
    private const string List = "MainMenu/AgentList/ListContent";
    private const string Result = "MainMenu/CanvasDialog/DialogMissionComplete";
    private const string Speech = "MainMenu/CanvasDialog/DialogSpeech";

    /// <summary>A saved game whose tutorials are played, the story at the given main mission and
    /// agents with every stat at the given value, the first side offer City Hall's embassy job
    /// (level 1, needing 20 of each stat, with the given slots), opened at home.</summary>
    private static Play Saved(int story, int stat, int agents = 1, int slots = 1, GameVersionMode mode = GameVersionMode.Trial)
    {
        Play play = Play.Saved(() =>
        {
            PlayerData.GameMode = mode;
            for (int i = 0; i < agents; i++) Play.Hire(stat);
            // The embassy job is generated at level 1 and written over offer index 0, which makes
            // it the board's Mission1 in the tests.
            MissionData embassy = MissionUtility.GenerateMissionData(MissionUtility.GetMissionFromList("side-01"), 1);
            // The chained assignment sets all four minimums to 20, so agents hired with stat 99
            // clear them and agents with stat 1 or 5 fall short.
            embassy.MinBrain = embassy.MinCharm = embassy.MinLethality = embassy.MinStealth = 20;
            embassy.AgentSlot = slots;
            // Funder 0 is the funder the tests read back as City Hall, whose affection goes up by
            // 7 after a win.
            embassy.FunderID = 0;
            PlayerData.MissionData[0] = embassy;
        });
        // The story index is set before the menu scene loads, so the menu picks it up when it
        // starts.
        PlayerPrefs.SetInt("activemainmission", story);
        play.Load("PrototypeMenu");
        play.Do("wait 1");
        return play;
    }

    /// <summary>Fills the slot from the roster's row of the given agent.</summary>
    private static void Send(Play play, int slot, int agent = 1)
    {
        // Agent rows are numbered from 1, like the slots, but StatePlayer.SelectedAgents holds
        // 0-based indices. For example, Send(play, 1, 1) turns {-1, -1} into {0, -1}.
        play.Do("click " + Details + "/Slots/Slot" + slot, "click " + List + "/Agent(Clone)#" + agent + "/ButtonSend");
    }

    /// <summary>Starts the mission, plays it taking the first choice (or abort) each time, and
    /// taps the log once it ends.</summary>
    private static void PlayMission(Play play)
    {
        // If the launch is refused, for example when no agent is selected, the scene stays on the
        // menu and the assert fails at this point.
        play.Do("click " + Details + "/Start", "wait 2");
        Assert.Equal("PrototypeMission", Engine.SceneName);
        play.PlayMission();
        play.Do("click Mission/Log", "wait 2");
    }

    /// <summary>Taps through the result's count-ups until its OK shows.</summary>
    private static void Results(Play play)
    {
        Assert.Equal("PrototypeMenu", Engine.SceneName);
        // This taps at most 20 times and stops as soon as OK appears. If OK never appears, the
        // loop ends without failing and the asserts that follow catch it.
        for (int i = 0; i < 20 && !play.Shows(Result + "/OKButton"); i++) play.Do("tap");
    }

    /// <summary>Goes on from the result (or home) through what shows on the way, the agency's
    /// new rank, the newspaper and the speech line by line, until home; what the screen showed.</summary>
    private static string ReadOn(Play play)
    {
        // The screen text is gathered before and after every step, so a newspaper or speech line
        // that shows only briefly can still be found by Contains.
        string seen = play.Screen;
        for (int i = 0; i < 40 && !play.Shows("MainMenu/Home/Missions"); i++)
        {
            // The checks go in a fixed order: the result's OK first, then the newspaper, then the
            // speech's OK, and a plain tap for anything else, such as the rank-up screen. The loop
            // gives up after 40 steps.
            play.Do(play.Shows(Result + "/OKButton") ? "click " + Result + "/OKButton"
                : play.Shows("MainMenu/CanvasDialog/Newspaper/Area") ? "click MainMenu/CanvasDialog/Newspaper/Area"
                : play.Shows(Speech + "/ButtonOK") ? "click " + Speech + "/ButtonOK" : "tap");
            seen += play.Screen;
        }
        return seen;
    }

    [Fact]
    public void TheBoardShowsTheStoryMissionWithItsRewardsAndThreeOffers()
    {
        Play play = Saved(0, 99);
        play.Do("click MainMenu/Home/Missions", "wait 1");
        // Story index 0 is the First Job card with fame 20, $300 and threat 1.
        Assert.Contains("FAME\n20\n$300\n(FirstJob)\nFirst Job\nSteal a ledger from gang boss Sal Greco.\nTHREAT\n1", play.Screen);
        // Each offer card's labelled path is followed by its fame and money as held in
        // PlayerData.MissionData[i], so the three offers show in the board's order.
        for (int i = 0; i < 3; i++)
            Assert.Contains("[" + Board + "/Mission" + (i + 1) + "]\nFAME\n" + PlayerData.MissionData[i].FameReward + "\n$" + PlayerData.MissionData[i].MoneyReward
                + "\n(", play.Screen);
        Assert.Contains("Embassy Photos", play.Screen);
    }

    [Fact]
    public void ASideMissionsSlotsFillFromTheRosterOrAnAgentsDetailsAndClear()
    {
        // Two weak agents and a two-slot embassy job are used here. With stat 5, one agent gives
        // 25% survival and two give 50%.
        Play play = Saved(0, 5, 2, 2);
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/Mission1", "wait 1");
        Assert.Contains("Embassy Photos", play.Screen);
        // There is one entry per slot, and -1 marks an empty slot. No survival chance is shown
        // until a slot is filled.
        Assert.Equal(new[] { -1, -1 }, StatePlayer.SelectedAgents);
        Assert.DoesNotContain("SURVIVAL CHANCE", play.Screen);
        Send(play, 1, 1);
        Assert.Equal(new[] { 0, -1 }, StatePlayer.SelectedAgents);
        Assert.Contains("25% SURVIVAL CHANCE", play.Screen);
        play.Do("click " + Details + "/Slots/Slot2");
        Assert.Contains("SELECTED", play.Screen);
        // This is the second way to fill a slot: open the agent's details and send from there,
        // instead of using the roster row's button.
        play.Do("click " + List + "/Agent(Clone)#2", "wait 1", "click MainMenu/AgentDetails/ButtonSend");
        Assert.Equal(new[] { 0, 1 }, StatePlayer.SelectedAgents);
        Assert.Contains("50% SURVIVAL CHANCE", play.Screen);
        play.Do("click " + Details + "/ButtonClearAgent");
        Assert.Equal(new[] { -1, -1 }, StatePlayer.SelectedAgents);
        Assert.DoesNotContain("SURVIVAL CHANCE", play.Screen);
        // Clearing resets every slot to -1, and an empty slot shows its plus image again.
        Assert.True(play.Shows(Details + "/Slots/Slot2/PlusImg"));
    }

    [Fact]
    public void LaunchingWithoutAnAgentIsRefusedAndWithOneLoadsTheMission()
    {
        Play play = Saved(0, 99);
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/Mission1", "wait 1", "click " + Details + "/Start");
        Assert.Contains("NO SELECTED AGENT\nThere is no agent selected", play.Screen);
        play.Do("click MainMenu/CanvasDialog/DialogBox/ContentOK/OK");
        Send(play, 1);
        play.Do("click " + Details + "/Start", "wait 2");
        Assert.Equal("PrototypeMission", Engine.SceneName);
        Assert.Contains("Embassy Photos", play.Screen);
        // Launching prints an analytics event whose action is the mission's ID, here side-01.
        Assert.Contains("(analytics) event category=TakeMission label=Pilihan action=side-01", play.Printed);
    }

    [Fact]
    public void AWonSideMissionPaysAdvancesTheWeekAndBringsNewOffersAndApplicants()
    {
        Play play = Saved(0, 99);
        AgentData agent = PlayerData.PlayerAgent[0];
        // The agent's exp is one short of the next level, so any exp from the win triggers LVUP.
        // Saving the agent keeps the change in the save the mission reads.
        agent.Exp = agent.NextExp - 1;
        SaveGameManager.SavePlayerAgent();
        MissionData mission = PlayerData.MissionData[0];
        int money = PlayerData.Money, affection = FunderUtility.GetFunderData(0).Affection;
        // Each offer is turned into one string of ID, level and reward, so a changed offer after
        // the week turns over shows up as a changed array.
        string[] offers = PlayerData.MissionData.Select(m => m.ID + m.Level + m.MoneyReward).ToArray();
        string[] applicants = PlayerData.ApplicantAgent.Select(a => a.FullName).ToArray();
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/Mission1", "wait 1");
        Send(play, 1);
        PlayMission(play);
        Results(play);
        Assert.Contains("MISSION COMPLETE\nMONEY\n$" + mission.MoneyReward + "\nFAME\n+" + mission.FameReward + "\nHEAT\n+", play.Screen);
        Assert.Contains("City Hall\nAFFECTION\n+7", play.Screen);
        Assert.Contains(agent.FullName + "\n(", play.Screen);
        Assert.Contains("LVUP", play.Screen);
        play.Do("click " + Result + "/OKButton");
        // Pressing OK pays the reward and also the weekly money, which is why both are added to
        // the money held before the mission.
        Assert.Equal(money + mission.MoneyReward + PlayerData.GetWeeklyMoney(), PlayerData.Money);
        // Fame equals the reward alone, so this only holds because the save starts with no fame.
        Assert.Equal(mission.FameReward, PlayerData.Agency.Fame);
        Assert.InRange(PlayerData.Heat, 15, 30);
        Assert.Equal(affection + 7, FunderUtility.GetFunderData(0).Affection);
        Assert.Equal(agent.NextExp, PlayerData.PlayerAgent[0].Exp);
        Assert.Equal(2, PlayerData.Week);
        Assert.NotEqual(offers, PlayerData.MissionData.Select(m => m.ID + m.Level + m.MoneyReward).ToArray());
        Assert.Equal(3, StatePlayer.MainMenuManager.ActiveMissions.Count);
        Assert.NotEqual(applicants, PlayerData.ApplicantAgent.Select(a => a.FullName).ToArray());
        // The new week and the new money must also be written to PlayerPrefs, not only to
        // PlayerData.
        Assert.Equal(2, PlayerPrefs.GetInt("week", 0));
        Assert.Equal(PlayerData.Money, PlayerPrefs.GetInt("money", 0));
        Assert.Contains("embassy finds its secrets in the morning papers", play.Screen);
        ReadOn(play);
        // The heat shown is a rounded percentage of MaxHeat. For example, heat 20 with a maximum
        // of 100 shows "(Heat 20%)".
        Assert.Contains("(Heat " + (int)System.Math.Round(100.0 * PlayerData.Heat / PlayerData.MaxHeat) + "%)\nHEAT", play.Screen);
    }

    [Fact]
    public void AnAgentKilledOnAFailedMissionIsGoneAfterTheResults()
    {
        // Two agents with stat 1 are hired and only the first is sent, so the mission fails and
        // kills it.
        Play play = Saved(0, 1, 2);
        string[] team = PlayerData.PlayerAgent.Select(a => a.FullName).ToArray();
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/Mission1", "wait 1");
        Send(play, 1);
        PlayMission(play);
        Results(play);
        Assert.Contains("MISSION FAILED", play.Screen);
        Assert.Contains("DEAD", play.Screen);
        play.Do("click " + Result + "/OKButton");
        // After OK the dead agent is removed, and the agent that stayed home moves to index 0. A
        // failed mission gives no fame.
        Assert.Single(PlayerData.PlayerAgent);
        Assert.Equal(team[1], PlayerData.PlayerAgent[0].FullName);
        Assert.Equal(0, PlayerData.Agency.Fame);
    }

    [Fact]
    public void SkippingTheResultsShowsAnAgentAtTheLevelCapAsMax()
    {
        // This skips the board: the team and the mission are put into StatePlayer directly before
        // the mission scene loads. The first agent is already at the level cap.
        Play play = Play.Saved(() =>
        {
            Play.Hire(99).Level = PlayerData.Settings.AgentLevelCap;
            Play.Hire(99);
            PlayerData.MissionData[0].AgentSlot = 2;
        });
        StatePlayer.SelectedAgents.AddRange(new[] { 0, 1 });
        StatePlayer.SelectedMission = 0;
        play.Load("PrototypeMission");
        play.PlayMission();
        // After 7.5 seconds the count-ups are still running, so the second agent's total exp is
        // not on screen yet. The tap below skips straight to the final values.
        play.Do("click Mission/Log", "wait 7.5");
        string exp = "\n" + StatePlayer.BattleReport.AgentTotalExp[1].TotalExp + " Exp\n";
        Assert.DoesNotContain(exp, play.Screen);
        play.Do("tap");
        Assert.Contains(exp, play.Screen);
        // The capped agent's level shows as MAX.
        Assert.Contains("Icon)\nMAX\n", play.Screen);
    }

    [Fact]
    public void WinningTheStorysFieldMissionBringsItsNewsItsSpeechAndTheNextMission()
    {
        Play play = Saved(0, 99);
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/MainItem", "wait 1");
        // The story card selects mission -2 and gives a single slot.
        Assert.Equal(-2, StatePlayer.SelectedMission);
        Assert.Equal(new[] { -1 }, StatePlayer.SelectedAgents);
        Assert.Contains("Sal Greco keeps a ledger of every bribe he pays.", play.Screen);
        Send(play, 1);
        PlayMission(play);
        Assert.Contains("(analytics) event category=TakeMission label=Main action=0", play.Printed);
        string seen = ReadOn(play);
        Assert.Contains("Gang boss Sal Greco arrested after his ledger leaks", seen);
        Assert.Contains("Sal was never the boss.", seen);
        // The First Job's 20 fame carries over, so the next goal, Make a Name, shows 20/55.
        VisitBoard(play, "Fame\n20/55\n(MakeAName)\nMake a Name");
        Assert.Equal(1, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void ThePoliceStationsActDependsOnCityHallsAffection()
    {
        const string Vouched = "One call from City Hall", NotVouched = "City Hall will not vouch for the team";
        // Each pass builds its own save at story index 3 and then sets City Hall's affection, 60
        // or 30, before the mission is opened. The pass checks that only one of the two lines
        // appears.
        foreach ((int affection, string shown, string hidden) in new[] { (60, Vouched, NotVouched), (30, NotVouched, Vouched) })
        {
            Play play = Saved(3, 99);
            FunderUtility.GetFunderData(0).Affection = affection;
            play.Do("click MainMenu/Home/Missions", "click " + Board + "/MainItem", "wait 1");
            Send(play, 1);
            play.Do("click " + Details + "/Start", "wait 2");
            play.PlayMission("The records room needs a key card.");
            Assert.Contains(shown, play.Screen);
            Assert.DoesNotContain(hidden, play.Screen);
        }
    }

    /// <summary>Opens the board, finds the story card, and goes back home, where a goal met
    /// brings the mission's newspaper and speech; what the screen showed on the way.</summary>
    private static string VisitBoard(Play play, string card)
    {
        // The goal check happens on the way home, so "back" has to come before ReadOn collects the
        // newspaper and speech.
        play.Do("click MainMenu/Home/Missions", "wait 1");
        Assert.Contains(card, play.Screen);
        play.Do("back", "wait 2");
        return ReadOn(play);
    }

    [Fact]
    public void TheFameAndFunderStoryMissionsEndWhenTheirGoalIsMet()
    {
        Play play = Saved(1, 99);
        // A fame of 55 meets Make a Name's 55 goal exactly.
        PlayerData.Agency.Fame = 55;
        Assert.Contains("Unknown agency behind a wave of solved cases", VisitBoard(play, "Fame\n55/55\n(MakeAName)"));
        FunderData cityHall = FunderUtility.GetFunderData(0);
        // Affection is set to the funder's acquaintance value, which is exactly the goal, so the
        // card shows that value over itself.
        cityHall.Affection = (int)cityHall.AcquaintancePoint.AffectionValue;
        string seen = VisitBoard(play, "Affection\n" + cityHall.Affection + "/" + cityHall.Affection + "\n(FriendsAtCityHall)");
        Assert.Contains("Mayor Hale promises safer streets", seen);
        VisitBoard(play, "FAME\n60\n$800\n(PoliceStation)\nPolice Station");
        // The two goals move the story from index 1 to the Police Station at index 3.
        Assert.Equal(3, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void TheMoneyHeatAndWeekStoryMissionsLeadToTheTrialsEnd()
    {
        Play play = Saved(4, 99);
        PlayerData.Money = 2500;
        Assert.Contains("Next we want the Lotus to notice us.", VisitBoard(play, "Money\n2500/2500\n(WarChest)"));
        PlayerData.Heat = 100;
        Assert.Contains("Police warn of spy activity in the city", VisitBoard(play, "Heat\n100/100\n(MakeSomeNoise)"));
        // Lie Low needs two weeks. Each pass shows the week count, then plays the board's first
        // offer to move the week on.
        for (int week = 0; week < 2; week++)
        {
            VisitBoard(play, "Week\n" + week + "/2\n(LieLow)");
            play.Do("click MainMenu/Home/Missions", "click " + Board + "/Mission1", "wait 1");
            Send(play, 1);
            PlayMission(play);
            ReadOn(play);
        }
        play.Do("click MainMenu/Home/Missions", "wait 1");
        Assert.Contains("(TrialEnd)\nTo Be Continued\nThe story goes on in the full game.\n[", play.Screen);
        play.Do("click " + Board + "/MainItem", "wait 1");
        // The trial's end card opens no mission details, and the story index stays at 7.
        Assert.False(play.Shows(Details));
        Assert.Equal(7, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void AfterARestartTheTrialsEndIsStillTheStorysMission()
    {
        Play play = Saved(7, 99);
        play.Do("back", "wait 2");
        Assert.Equal("PrototypeFrontMenu", Engine.SceneName);
        // A new run of the game: the story's manager is made afresh when first asked for.
        typeof(PlayerData).GetField("_mainmissionmanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        play.Load("PrototypeFrontMenu");
        play.Do("click FrontMenu/Front/Continue", "wait 2");
        VisitBoard(play, "(TrialEnd)\nTo Be Continued");
        play.Do("back", "wait 2");
        Assert.Equal(7, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void InTheFullGameTheLastMissionEndsInTheOutroAndThenItsResults()
    {
        // This is full mode with three agents, starting at index 7, where the game keeps going
        // instead of ending the trial. The agency name is saved so the outro can show it.
        Play play = Saved(7, 99, 3, mode: GameVersionMode.Full);
        PlayerData.AgencyName = "Night Owls";
        SaveGameManager.SaveAgencyName();
        play.Do("click MainMenu/Home/Missions", "click " + Board + "/MainItem", "wait 1");
        Send(play, 1, 1);
        // This mission takes two agents. After it comes Kane Tower, which fills all three slots.
        Send(play, 2, 2);
        PlayMission(play);
        Assert.Contains("Gala at the Greco mansion ends in chaos", ReadOn(play));
        play.Do("click MainMenu/Home/Missions", "wait 1");
        Assert.Contains("(KaneTower)\nKane Tower\nEmpty Victor Kane's vault.\n[", play.Screen);
        play.Do("click " + Board + "/MainItem", "wait 1");
        for (int slot = 1; slot <= 3; slot++) Send(play, slot, slot);
        PlayMission(play);
        Assert.Equal("Outro", Engine.SceneName);
        Assert.Contains("Night Owls", play.Screen);
        // This waits through the outro, after which the game returns to the menu and shows the
        // mission's results. The WhatsNext achievement then has progress 1.
        play.Do("wait 42");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
        Assert.Contains("MISSION COMPLETE", play.Screen);
        Assert.Equal(1, PlayerData.AchievementManager.Achievements[AchID.WhatsNext].CurrentProgress);
    }
}
