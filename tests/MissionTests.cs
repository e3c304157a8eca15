/*
 * Plays the field mission scene through Play commands and checks the screen,
 * StatePlayer.MissionManager and the battle report. Start sets up the saved game and the selection
 * state the menu's start button would leave, then loads the mission. Every agent gets the same
 * stat value and every requirement is set to 20, so a team at 99 reliably wins and a team at 1
 * loses an agent. PlayMission plays on until the given text appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The field mission, from the moment the menu's start button loads it.</summary>
public class MissionTests
{
    /// <summary>A saved game whose agents (every stat at the given value) are sent on a side
    /// mission, as the start button leaves things before loading the mission scene.</summary>
    private static Play Start(string missionId, int agents, int stat)
    {
        Play play = Play.Saved(() =>
        {
            for (int i = 0; i < agents; i++) Play.Hire(stat);
            MissionData mission = MissionUtility.GenerateMissionData(MissionUtility.GetMissionFromList(missionId), 1);
            // With every requirement at 20, a stat of 99 is well above them all and a stat of 1
            // well below.
            mission.MinBrain = mission.MinCharm = mission.MinLethality = mission.MinStealth = 20;
            PlayerData.MissionData[0] = mission;
        });
        // The selected agents are indices 0 to agents − 1 of the hired list.
        for (int i = 0; i < agents; i++) StatePlayer.SelectedAgents.Add(i);
        StatePlayer.SelectedMission = 0;
        // The start button leaves LastState at MainMenu; returning from the mission sets it to
        // InGame, as checked below.
        StatePlayer.LastState = PlayerState.MainMenu;
        play.Load("PrototypeMission");
        return play;
    }

    [Fact]
    public void AStrongTeamWinsAndReturnsToTheMenuWithTheReport()
    {
        Play play = Start("side-01", 2, 99);
        Assert.Contains("Embassy Photos", play.Screen);
        play.PlayMission("Mission success\n\n[tap to continue]");
        Assert.True(StatePlayer.BattleReport.IsMissionSucceed);
        // The report holds one experience entry for each agent on the team.
        Assert.Equal(2, StatePlayer.BattleReport.AgentTotalExp.Count);
        play.Do("click Mission/Log", "wait 2");
        Assert.Equal("PrototypeMenu", Engine.SceneName);
        Assert.Equal(PlayerState.InGame, StatePlayer.LastState);
    }

    [Fact]
    public void EnemiesEnterAndLeaveWithTheNodes()
    {
        Play play = Start("side-01", 1, 99);
        play.PlayMission("A guard walks the hall");
        Assert.Contains("(Guard)", play.Screen);
        play.PlayMission("without looking back");
        play.Do("wait 2");
        // The guard's portrait is gone once its node has passed.
        Assert.DoesNotContain("(Guard)", play.Screen);
    }

    [Fact]
    public void TappingTheLogShowsTheWholeLineAtOnce()
    {
        Play play = Start("side-01", 1, 99);
        play.Do("wait 2", "click Mission/Log", "screen");
        Assert.Contains("The team climbs the garden wall behind the embassy.", play.Screen);
    }

    [Fact]
    public void AWeakTeamLosesAnAgentAndMayAbort()
    {
        Play play = Start("side-01", 2, 1);
        play.PlayMission("is hit and falls");
        play.PlayMission("CONTINUE");
        Assert.True(play.Shows("Mission/Buttons/Abort"));
        Assert.Single(StatePlayer.MissionManager.Agents, a => a.State == AgentState.Die);
        // A single death moves the CasketBudget achievement's progress to 1.
        Assert.Equal(1, PlayerData.AchievementManager.Achievements[AchID.CasketBudget].CurrentProgress);
        play.Do("click Mission/Buttons/Abort");
        play.PlayMission("Mission failed\n\n[tap to continue]");
        Assert.False(StatePlayer.BattleReport.IsMissionSucceed);
        // The fallen agent's entry is marked with a TotalExp of −1.
        Assert.Contains(StatePlayer.BattleReport.AgentTotalExp, e => e.TotalExp == -1);
    }

    [Fact]
    public void AfterADeathTheMissionMayGoOnWithoutTheFallenAgent()
    {
        Play play = Start("side-01", 2, 1);
        play.PlayMission("CONTINUE");
        play.Do("click Mission/Buttons/Continue");
        Assert.False(play.Shows("Mission/Buttons/Continue"));
        play.PlayMission("The study door is locked.");
        play.Do("click Mission/Buttons/Choice1");
        // With one agent at stat 1 still standing, the team's Lethality is 1, so the fallen
        // agent's stats no longer count.
        Assert.Equal(1, StatePlayer.MissionManager.PlayerLethality);
    }

    [Fact]
    public void TheProgressBarTakesEachLoadsNodesInPlaceOfTheLast()
    {
        Play play = Start("side-01", 1, 99);
        Progressbar bar = StatePlayer.MissionManager.MissionProgressbar;
        // Nodes are loaded again while an earlier set is still active, to check that the old nodes
        // are not kept alongside the new ones.
        bar.LoadProgressNodes(3, MissionStatType.Brain);
        bar.SetActiveNode(2);
        play.Do("wait 2");
        bar.LoadProgressNodes(2, MissionStatType.Brain);
        bar.SetActiveNode(0);
        play.Do("wait 1");
        Assert.Equal(0, bar.CurrentNode);
        Assert.Equal(3, bar.transform.childCount);
        bar.LoadProgressNodes(1, MissionStatType.Brain);
        // When only one node is loaded, the last child sits at the left edge, with anchorMin.x
        // equal to 0.
        Assert.Equal(0f, bar.transform.GetChild(bar.transform.childCount - 1).GetComponent<RectTransform>().anchorMin.x);
        Assert.Equal("", play.Errors);
    }

    [Fact]
    public void TheStatsWindowAddsTheTeamsItems()
    {
        AgentData agent = null;
        Play play = Play.Saved(() =>
        {
            agent = Play.Hire(10);
            agent.Items[0] = PlayerData.ItemData.First(i => i.BuffType == AgentStatType.Stealth).Clone();
        });
        StatePlayer.SelectedAgents.Add(0);
        StatePlayer.SelectedMission = 0;
        play.Load("PrototypeMission");
        play.Do("click Mission/Stats");
        // The Stealth shown is the agent's own 10 plus the item's bonus.
        Assert.Equal((10 + agent.Items[0].BuffAmount).ToString(), StatePlayer.MissionManager.MissionStats.StealthAmt.text);
    }

    [Fact]
    public void TheDebugSceneMakesItsOwnTeamInTheFullModeAndPlaysToTheEnd()
    {
        Play play = new Play(null);
        // The scene builder is wrapped so the debug manager runs as a main mission.
        Engine.Scenes["MissionDebug"] = () =>
        {
            Scenes.MissionDebug();
            Object.FindObjectOfType<MissionManagerDebug>().IsMainMission = true;
        };
        play.Load("MissionDebug");
        Assert.Equal(GameVersionMode.Full, PlayerData.GameMode);
        Assert.Single(PlayerData.PlayerAgent);
        // The Space key switches the debug manager to AlwaysWin, so the mission plays through to
        // success.
        play.Do("key Space");
        Assert.Equal(SplitMode.AlwaysWin, ((MissionManagerDebug)StatePlayer.MissionManager).Mode);
        play.PlayMission("Mission success");
    }
}
