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
        SaveGameManager.LoadAllData();
        SaveGameManager.SaveAllData();
        play.Load("PrototypeFrontMenu");
        return play;
    }

    [Fact]
    public void SplashPicksQualityAndMovesOnToTheFrontMenu()
    {
        Play play = new Play(null);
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
        Assert.False(play.Shows("FrontMenu/Front/Continue"));
        play.Do("click FrontMenu/Front/NewGame", "wait 2");
        Assert.Equal("Intro", Engine.SceneName);
    }

    [Fact]
    public void NewGameOverSaveWithTutorialsStartsThemAfresh()
    {
        Play play = WithSave();
        PlayerData.TutorialData[0].Status = TutorialDataStatus.Played;
        SaveGameManager.SaveTutorialData();
        play.Do("click FrontMenu/Front/NewGame");
        Assert.Contains("previous game will be replaced", play.Screen);
        play.Do("click FrontMenu/Dialog/ContentNewGame/Yes");
        Assert.Contains("Do you want to play the tutorial?", play.Screen);
        play.Do("click FrontMenu/Dialog/ContentTutorial/Yes", "wait 2");
        Assert.Equal("Intro", Engine.SceneName);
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
        Assert.All(PlayerData.TutorialData, t => Assert.Equal(TutorialDataStatus.Played, t.Status));
        Assert.Equal(1, PlayerData.MainMissionManager.ActiveMission);
        Assert.Equal(1, PlayerPrefs.GetInt("activemainmission", 0));
    }

    [Fact]
    public void ContinueOpensTheSavedGame()
    {
        Play play = WithSave();
        Assert.False(play.Shows("FrontMenu/Front/ContinuePlaceholder"));
        play.Do("click FrontMenu/Front/Continue", "wait 2");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
    }

    [Fact]
    public void ClosingTheTutorialQuestionLeavesBackWorking()
    {
        Play play = WithSave();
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
        play.Do("click FrontMenu/Dim");
        Assert.False(play.Shows("FrontMenu/Credit"));

        play.Do("click FrontMenu/Front/Help");
        Assert.True(play.Shows("FrontMenu/Help/Contents0"));
        play.Do("click FrontMenu/Help/Items2");
        Assert.False(play.Shows("FrontMenu/Help/Contents0"));
        Assert.True(play.Shows("FrontMenu/Help/Contents2"));
        play.Do("click FrontMenu/Back");

        PlayerData.AchievementManager.Achievements[AchID.TheAnswer].CurrentProgress = 5;
        play.Do("click FrontMenu/Front/Achievements");
        Assert.Equal(AchID.TotalAchievement, StatePlayer.FrontManager.Achievement.Items.Count);
        Assert.Contains("5/42", play.Screen);
    }

    [Fact]
    public void StoreMailAndWebLinksAreHandedOn()
    {
        Play play = new Play();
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
        Assert.Contains("TRIAL 1.0", play.Screen);
        Assert.True(play.Shows("FrontMenu/Front/FullGame"));
        PlayerData.GameMode = GameVersionMode.Full;
        play.Load("PrototypeFrontMenu");
        Assert.DoesNotContain("TRIAL", play.Screen);
        Assert.False(play.Shows("FrontMenu/Front/FullGame"));
    }
}
