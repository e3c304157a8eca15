using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test's game, played as a person plays it: an empty save folder, the game's static state as
/// a new run has it, the host's scene builders and typed commands, and what the screen shows.
/// </summary>
public sealed class Play
{
    public readonly string Folder = Directory.CreateTempSubdirectory("spy").FullName;
    private readonly StringWriter _printed = new StringWriter();
    private readonly StringWriter _errors = new StringWriter();

    public Play(string scene = "PrototypeFrontMenu")
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Folder);
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1f;
        Engine.QuitRequested = false;
        StatePlayer.LastState = PlayerState.None;
        StatePlayer.BattleReport = null;
        StatePlayer.SelectedAgents.Clear();
        StatePlayer.SelectedMission = -1;
        StatePlayer.NewsHeadline = StatePlayer.MissionSpeech = StatePlayer.GameOverSpeech = StatePlayer.NearHeatSpeech = string.Empty;
        StatePlayer.FunderSpeeches.Clear();
        // The game's data as an empty save gives it, without keeping what loading it writes.
        PlayerData.MainMissionManager.SetActiveMission(0);
        PlayerPrefs.Reload();
        SaveGameManager.LoadAllData();
        PlayerPrefs.Reload();
        Console.SetOut(_printed);
        Console.SetError(_errors);
        Scenes.Register();
        if (scene != null) Load(scene);
    }

    /// <summary>A saved game whose lessons are all played, with what the setup changes saved
    /// too; no scene is loaded yet.</summary>
    public static Play Saved(Action setup = null)
    {
        Play play = new Play(null);
        SaveGameManager.LoadAllData();
        foreach (TutorialData tutorial in PlayerData.TutorialData) tutorial.Status = TutorialDataStatus.Played;
        if (setup != null) setup();
        SaveGameManager.SaveAllData();
        return play;
    }

    /// <summary>A level 1 agent, every stat at the value, joins the agency.</summary>
    public static AgentData Hire(int stat)
    {
        AgentData agent = AgentUtility.RandomizeAgentData(1, 1);
        agent.Stat.Brain = agent.Stat.Charm = agent.Stat.Lethality = agent.Stat.Stealth = stat;
        PlayerData.PlayerAgent.Add(agent);
        return agent;
    }

    /// <summary>Plays the field mission on, taking the first choice (or Abort after a death) and
    /// tapping the log otherwise, until the screen shows the text.</summary>
    public void PlayMission(string text = "[tap to continue]")
    {
        for (int i = 0; i < 40 && !Screen.Contains(text); i++)
            Do(Shows("Mission/Buttons/Choice1") ? "click Mission/Buttons/Choice1"
                : Shows("Mission/Buttons/Abort") ? "click Mission/Buttons/Abort" : "click Mission/Log");
        Assert.Contains(text, Screen);
    }

    public void Load(string scene)
    {
        Engine.LoadScene(scene);
        Program.Run(Program.SettleAfterLoad);
    }

    /// <summary>A typed command, as at the host's prompt.</summary>
    public void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Program.Execute(command));
    }

    public string Screen { get { return Engine.Render(); } }

    /// <summary>What the game printed outside the screen (intents, addresses, analytics).</summary>
    public string Printed { get { return _printed.ToString(); } }

    /// <summary>The errors and exceptions the game logged.</summary>
    public string Errors { get { return _errors.ToString(); } }

    public bool Shows(string path)
    {
        GameObject go = Engine.Find(path);
        return go != null && go.activeInHierarchy;
    }
}
