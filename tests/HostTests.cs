/*
 * Smoke tests for the host: every scene builder must produce a non-empty screen without errors,
 * and Program.Main must run the splash and then the front menu, answer commands read from standard
 * input and stop on quit. Console output and input are redirected so the printed text can be
 * searched.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void EveryScenesBuilderMakesAPlayableScene()
    {
        Play play = new Play(null);
        // One hired agent, mission 0 and agent 0 are saved and selected, so the mission and outro
        // scenes have a team and a mission to build from.
        SaveGameManager.LoadAllData();
        PlayerData.PlayerAgent.Add(AgentUtility.RandomizeAgentData());
        SaveGameManager.SaveAllData();
        StatePlayer.SelectedMission = 0;
        StatePlayer.SelectedAgents.Add(0);
        foreach (string scene in new[] { "Splash", "PrototypeFrontMenu", "Intro", "PrototypeMission", "Outro", "PrototypeMenu" })
        {
            play.Load(scene);
            Assert.Equal(scene, Engine.SceneName);
            Assert.NotEqual("", play.Screen);
        }
        Assert.Equal("", play.Errors);
    }

    [Fact]
    public void TheHostShowsTheSplashThenTheFrontMenuAndAnswersCommands()
    {
        Play play = new Play(null);
        System.IO.StringWriter screen = new System.IO.StringWriter();
        System.Console.SetOut(screen);
        // The scripted input clicks a path that does not exist, opens the credits and then quits.
        System.Console.SetIn(new System.IO.StringReader("click FrontMenu/Front/Nowhere\nclick FrontMenu/Front/Credits\nquit\n"));
        Assert.Equal(0, Program.Main(new string[0]));
        string printed = screen.ToString();
        Assert.True(printed.IndexOf("== Splash ==") < printed.IndexOf("== PrototypeFrontMenu =="));
        // A click on an unknown path is reported in the output instead of ending the run.
        Assert.Contains("? nothing to click at FrontMenu/Front/Nowhere", printed);
        Assert.Contains("Thank you for playing!", printed);
        Assert.True(Engine.QuitRequested);
    }
}
