/*
 * Checks the front menu and the scenes around it: the splash, new game and continue, the menu's
 * dialogs and back handling, quitting, the credits, help and achievement pages, outside links, the
 * Demo-only developers' canvas, the intro, and the achievement list. Tests that need data in place
 * before a scene starts use Play(null), set PlayerData, SaveGameManager or PlayerPrefs, and only
 * then call Load; the others start from Play() or a named scene. Results are read from
 * Engine.SceneName, Play.Screen and Play.Printed, and from what SaveGameManager and PlayerPrefs
 * hold afterward.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The splash, the front menu and its dialogs, screens and links.</summary>
public class FrontMenuTests
{
    /// <summary>A saved game, as the main menu writes it on its first visit.</summary>
    private static Play WithSave()
    {
        Play play = new Play(null);
        // Loading and then saving the default data writes a save, so Continue appears once the
        // front menu loads.
        SaveGameManager.LoadAllData();
        SaveGameManager.SaveAllData();
        play.Load("PrototypeFrontMenu");
        return play;
    }

    [Fact]
    public void SplashPicksQualityAndMovesOnToTheFrontMenu()
    {
        Play play = new Play(null);
        // Setting level 0 before the splash means the 1 found afterward can only come from the
        // splash's own choice.
        QualitySettings.SetQualityLevel(0);
        play.Load("Splash");
        Assert.Contains("(logo)", play.Screen);
        play.Do("wait 10");
        Assert.Equal("PrototypeFrontMenu", Engine.SceneName);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Contains("NEW GAME", play.Screen);
    }

    [Fact]
    public void NewGameWithoutSaveGoesToTheIntro()
    {
        Play play = new Play();
        // Without a save, Continue is hidden.
        Assert.False(play.Shows("FrontMenu/Front/Continue"));
        play.Do("click FrontMenu/Front/NewGame", "wait 2");
        Assert.Equal("Intro", Engine.SceneName);
    }

    [Fact]
    public void NewGameOverSaveWithTutorialsStartsThemAfresh()
    {
        Play play = WithSave();
        // One lesson is marked played and saved, so the reset of all lessons below has something
        // to undo.
        PlayerData.TutorialData[TutorialManager.FirstID].Status = TutorialDataStatus.Played;
        SaveGameManager.SaveTutorialData();
        play.Do("click FrontMenu/Front/NewGame");
        Assert.Contains("previous game will be replaced", play.Screen);
        play.Do("click FrontMenu/Dialog/ContentNewGame/Yes");
        Assert.Contains("Do you want to play the tutorial?", play.Screen);
        play.Do("click FrontMenu/Dialog/ContentTutorial/Yes", "wait 2");
        Assert.Equal("Intro", Engine.SceneName);
        // Starting over deletes the save before the intro begins.
        Assert.False(SaveGameManager.HasSaveGame);
        Assert.All(PlayerData.TutorialData, t => Assert.Equal(TutorialDataStatus.Unplayed, t.Status));
    }

    [Fact]
    public void NewGameOverSaveWithoutTutorialsStartsTheStoryAtItsSecondMission()
    {
        Play play = WithSave();
        play.Do("click FrontMenu/Front/NewGame", "click FrontMenu/Dialog/ContentNewGame/Yes",
            "click FrontMenu/Dialog/ContentTutorial/No", "wait 2");
        Assert.Equal("Intro", Engine.SceneName);
        // Declining the tutorials marks every lesson as played and starts the story at mission
        // index 1, both in memory and in the save.
        Assert.All(PlayerData.TutorialData, t => Assert.Equal(TutorialDataStatus.Played, t.Status));
        Assert.Equal(1, PlayerData.MainMissionManager.ActiveMission);
        Assert.Equal(1, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void ContinueOpensTheSavedGame()
    {
        Play play = WithSave();
        // With a save present, the placeholder gives way to Continue.
        Assert.False(play.Shows("FrontMenu/Front/ContinuePlaceholder"));
        play.Do("click FrontMenu/Front/Continue", "wait 2");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
    }

    [Fact]
    public void ClosingTheTutorialQuestionLeavesBackWorking()
    {
        Play play = WithSave();
        // Back closes the tutorial question like any dialog. The second back must then open the
        // exit question, which shows the menu returned to its Front state.
        play.Do("click FrontMenu/Front/NewGame", "click FrontMenu/Dialog/ContentNewGame/Yes", "back");
        Assert.False(play.Shows("FrontMenu/Dialog"));
        play.Do("back");
        Assert.Contains("EXIT GAME", play.Screen);
        play.Do("click FrontMenu/Dialog/ContentExit/No");
        Assert.False(play.Shows("FrontMenu/Dialog"));
        Assert.Equal(FrontMenuState.Front, StatePlayer.FrontManager.State);
    }

    [Fact]
    public void QuittingSavesTheGame()
    {
        Play play = WithSave();
        PlayerData.Money = 4321;
        // Yes on exit requests a quit and writes the preferences to PlayerPrefs.json in the play
        // folder, including the money set just before.
        play.Do("back", "click FrontMenu/Dialog/ContentExit/Yes");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("\"money\": 4321", File.ReadAllText(Path.Combine(play.Folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void CreditsHelpTabsAndAchievementsShowTheirPages()
    {
        Play play = new Play();
        play.Do("click FrontMenu/Front/Credits");
        Assert.Contains("CREDITS\n", play.Screen);
        // A click on the dim layer closes the credits.
        play.Do("click FrontMenu/Dim");
        Assert.False(play.Shows("FrontMenu/Credit"));

        play.Do("click FrontMenu/Front/Help");
        Assert.True(play.Shows("FrontMenu/Help/Contents0"));
        // The Items2 tab swaps the shown help page from 0 to 2.
        play.Do("click FrontMenu/Help/Items2");
        Assert.False(play.Shows("FrontMenu/Help/Contents0"));
        Assert.True(play.Shows("FrontMenu/Help/Contents2"));
        play.Do("click FrontMenu/Back");

        // Progress set before the list opens. The list has one item per achievement, and this one
        // shows its progress against its goal as 5/42.
        PlayerData.AchievementManager.Achievements[AchID.TheAnswer].CurrentProgress = 5;
        play.Do("click FrontMenu/Front/Achievements");
        Assert.Equal(AchID.TotalAchievement, StatePlayer.FrontManager.Achievement.Items.Count);
        Assert.Contains("5/42", play.Screen);
    }

    [Fact]
    public void StoreMailAndWebLinksAreHandedOn()
    {
        Play play = new Play();
        // All four links are clicked before checking, since Printed gathers what each one printed.
        play.Do("click FrontMenu/Front/Rate", "click FrontMenu/Front/FullGame",
            "click FrontMenu/Front/Feedback", "click FrontMenu/Front/Website");
        Assert.Contains("startActivity android.content.Intent(ACTION_VIEW, android.net.Uri.parse(market://details?id=", play.Printed);
        Assert.Contains("(open URL) mailto:feedback@studio.example?subject=", play.Printed);
        Assert.Contains("(open URL) https://www.example.com/", play.Printed);
    }

    [Fact]
    public void TheTitleAndModeOnlyObjectsFollowTheMode()
    {
        Play play = new Play();
        // Trial mode is the starting mode. After the mode changes, the scene is loaded again so
        // the front menu rebuilds for it.
        Assert.Contains("TRIAL 1.0", play.Screen);
        Assert.True(play.Shows("FrontMenu/Front/FullGame"));
        PlayerData.GameMode = GameVersionMode.Full;
        play.Load("PrototypeFrontMenu");
        Assert.DoesNotContain("TRIAL", play.Screen);
        Assert.False(play.Shows("FrontMenu/Front/FullGame"));
    }
}

/// <summary>The developers' canvas: only in the Demo mode, which a test sets by its own call.</summary>
public class DevCanvasTests
{
    private static Play Open()
    {
        Play play = new Play(null);
        // The mode is saved before Load so the front menu starts in Demo; six DevButton clicks
        // then open the canvas.
        PlayerData.GameMode = GameVersionMode.Demo;
        SaveGameManager.SaveAllData();
        play.Load("PrototypeFrontMenu");
        for (int i = 0; i < 6; i++) play.Do("click FrontMenu/Front/DevButton");
        Assert.True(play.Shows("DevCanvas"));
        return play;
    }

    [Fact]
    public void TheCanvasStaysShutOutsideTheDemo()
    {
        Play play = new Play();
        // The same six clicks in the starting mode leave the canvas shut.
        for (int i = 0; i < 6; i++) play.Do("click FrontMenu/Front/DevButton");
        Assert.False(play.Shows("DevCanvas"));
    }

    [Fact]
    public void MoneyLevelFameAndHeatAreSet()
    {
        Play play = Open();
        play.Do("type DevCanvas/Money 5000", "click DevCanvas/Money/Apply");
        Assert.Equal(5000, PlayerPrefs.GetInt("money", 0));

        // 9 is above the cap, so the level ends at AgencyLevelCap, with fame saved as that level's
        // lower bound.
        play.Do("type DevCanvas/AgencyLevel 9", "click DevCanvas/AgencyLevel/Apply");
        Assert.Equal(PlayerData.Agency.AgencyLevelCap, PlayerData.Agency.CurrentLevel);
        Assert.Equal(PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel), PlayerPrefs.GetInt("fame", -1));

        play.Do("type DevCanvas/AgencyLevel 1", "click DevCanvas/AgencyLevel/Apply");
        play.Do("slide DevCanvas/Fame 30", "click DevCanvas/ApplyFame");
        Assert.Equal(30, PlayerPrefs.GetInt("fame", -1));
        play.Do("slide DevCanvas/Heat 90", "click DevCanvas/ApplyHeat");
        Assert.Equal(90, PlayerData.Heat);
        Assert.Equal(90, PlayerPrefs.GetInt("heat", -1));
    }

    [Fact]
    public void MissionDebugModeOffersTheChosenMissions()
    {
        Play play = Open();
        play.Do("click DevCanvas/MissionDebug");
        Assert.True(PlayerData.MissionListII.DebugMode);
        // Each field picks an index into AllMissions for its slot: slot 1 takes mission 2 and slot
        // 3 takes mission 0.
        play.Do("type DevCanvas/Mission1 2", "type DevCanvas/Mission2 1", "type DevCanvas/Mission3 0", "click DevCanvas/ApplyMissions");
        Assert.Equal(PlayerData.MissionListII.AllMissions[2].Id, PlayerData.MissionData[0].ID);
        Assert.Equal(PlayerData.MissionListII.AllMissions[0].Id, PlayerData.MissionData[2].ID);
        // A second click turns debug mode off again.
        play.Do("click DevCanvas/MissionDebug");
        Assert.False(PlayerData.MissionListII.DebugMode);
    }

    [Fact]
    public void WipingTheSaveAndResettingAgentsAndAchievements()
    {
        Play play = Open();
        PlayerData.PlayerAgent.Add(AgentUtility.RandomizeAgentData());
        SaveGameManager.SavePlayerAgent();
        play.Do("click DevCanvas/ResetAgents");
        Assert.Empty(PlayerData.PlayerAgent);

        PlayerData.AchievementManager.Achievements[AchID.FirstStep].CurrentProgress = 1;
        play.Do("click DevCanvas/ResetAchievements");
        Assert.Equal(0, PlayerData.AchievementManager.Achievements[AchID.FirstStep].CurrentProgress);

        // Continue shows until the save is wiped, then goes.
        Assert.True(play.Shows("FrontMenu/Front/Continue"));
        play.Do("click DevCanvas/ResetSave");
        Assert.False(SaveGameManager.HasSaveGame);
        Assert.False(play.Shows("FrontMenu/Front/Continue"));
    }
}

/// <summary>The intro before a new game.</summary>
public class IntroTests
{
    [Fact]
    public void WatchingTheIntroToItsEndOpensTheFirstSpeech()
    {
        Play play = new Play("Intro");
        string[] panels = { "A city at night", "Crime bosses", "Money moves", "An old network", "that boss is you" };
        for (int i = 0; i < panels.Length; i++)
        {
            Assert.Contains(panels[i], play.Screen);
            // Each panel must show while the one before it is gone; fifteen seconds moves on to
            // the next.
            if (i > 0) Assert.DoesNotContain(panels[i - 1], play.Screen);
            play.Do("wait 15");
        }
        // Four seconds after the last panel, the menu scene loads with its first speech.
        play.Do("wait 4");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
        Assert.Contains("I am Bane", play.Screen);
    }

    [Fact]
    public void TheSkipButtonShowsAfterATapAndEndsTheIntro()
    {
        Play play = new Play("Intro");
        // The skip button stays hidden until the skip area is tapped.
        Assert.False(play.Shows("Intro/ButtonSkip"));
        play.Do("click Intro/SkipArea");
        Assert.True(play.Shows("Intro/ButtonSkip"));
        play.Do("click Intro/ButtonSkip");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
        // Skipping leaves no mission speech pending.
        Assert.Equal(string.Empty, StatePlayer.MissionSpeech);
        Assert.Contains("I am Bane", play.Screen);
    }
}

public class AchievementListTests
{
    [Fact]
    public void UnlocksOutliveTheSaveAndAFreshStart()
    {
        Play play = new Play(null);
        // RepoMan is unlocked, then the save deleted and the preferences written out.
        PlayerData.AchievementManager.SetAchievementComplete(AchID.RepoMan);
        SaveGameManager.DeleteSaveGame();
        PlayerPrefs.Save();
        // A fresh start: nothing loaded yet, the achievements as the program begins with them.
        PlayerPrefs.Reload();
        PlayerData.AchievementManager.DeleteData();
        play.Load("PrototypeFrontMenu");
        play.Do("click FrontMenu/Front/Achievements");
        Assert.Equal(AchievementStatus.Unlocked, PlayerData.AchievementManager.Achievements[AchID.RepoMan].Status);
        // The check mark on RepoMan's row shows the unlock in the list.
        Assert.True(StatePlayer.FrontManager.Achievement.Items[AchID.RepoMan].Check.gameObject.activeSelf);
    }

    [Fact]
    public void TenInfiltratorsAtOnceEarnTheThievesGuild()
    {
        Play play = Play.Saved(() =>
        {
            PlayerData.AchievementManager.DeleteData();
            // Ten infiltrators at once in the save; the front menu grants Thieves Guild within the
            // three seconds waited.
            for (int i = 0; i < 10; i++) PlayerData.PlayerAgent.Add(AgentUtility.RandomizeAgentData(1, 1, AgentGender.Male, AgentType.Infiltrator));
        });
        play.Load("PrototypeFrontMenu");
        play.Do("wait 3", "click FrontMenu/Front/Achievements", "wait 1");
        Assert.Contains("UNLOCKED\n(AchThievesGuild)\nThieves Guild", play.Screen);
    }
}
