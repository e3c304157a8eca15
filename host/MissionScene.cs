using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    private static void Mission()
    {
        MissionScene<MissionManager>();
    }

    /// <summary>The same scene played by the debug manager, which makes its own mission and
    /// agents (and sets the Full mode): never registered, a test builds it by its own call.</summary>
    public static void MissionDebug()
    {
        MissionScene<MissionManagerDebug>();
    }

    /// <summary>The field-mission screen: title and team stats at the top, the progress bar,
    /// the street with the agents and the enemies, the mission log, and under it the choices.</summary>
    private static void MissionScene<T>() where T : MissionManager
    {
        T mission = Add<T>("Mission");
        AchievementNotification();

        // The header; MissionTitle finds its parts by name.
        mission.MissionTitle = Add<MissionTitle>("Title", mission);
        Add<Image>("_bg", mission.MissionTitle);
        Add<Image>("_icon", mission.MissionTitle);
        Add<Text>("_text", mission.MissionTitle);

        // The team's stat totals: a button and the window it slides in and out.
        MissionStats stats = Add<MissionStats>("Stats", mission);
        mission.MissionStats = stats;
        Label(stats, "STATS");
        stats.Window = Add<Animator>("Window", stats);
        stats.LethalityAmt = StatAmount(stats.Window, "Lethality", "LETHALITY");
        stats.StealthAmt = StatAmount(stats.Window, "Stealth", "STEALTH");
        stats.BrainAmt = StatAmount(stats.Window, "Brain", "BRAIN");
        stats.CharmAmt = StatAmount(stats.Window, "Charm", "CHARM");

        mission.MissionProgressbar = Add<Progressbar>("Progress", mission);
        mission.MissionBackground = Add<MBackgroundBehaviour>("Background", mission);
        Add<Image>("Background1", mission.MissionBackground);
        Add<Image>("Background2", mission.MissionBackground);

        Transform team = Node("Team", mission);
        mission.Agents = new List<AgentBehaviour>();
        for (int i = 1; i <= 4; i++) mission.Agents.Add(Add<AgentBehaviour>("Agent" + i, team));

        // An enemy's Animator is on its parent (EnemyBehaviour.Awake).
        Transform enemies = Node("Enemies", mission);
        mission.Enemies = new List<EnemyBehaviour>();
        for (int i = 1; i <= 3; i++)
            mission.Enemies.Add(Add<EnemyBehaviour>("Enemy", Add<Animator>("Enemy" + i, enemies)));

        // The log types into the text inside its scroll area; a tap there skips or leaves.
        AutoScrollbarArea log = Add<AutoScrollbarArea>("Log", mission);
        mission.MissionLog = Add<AutoText>("Text", log);

        // Under the log: the choices of a split, Continue/Abort after a death, or a tap area.
        Transform buttons = Node("Buttons", mission);
        mission.MissionButtons = new List<ButtonChoice>();
        for (int i = 1; i <= 4; i++)
        {
            ButtonChoice choice = Add<ButtonChoice>("Choice" + i, buttons);
            Add<Image>("Skill", choice);
            mission.MissionButtons.Add(choice);
        }
        mission.ContinueButtons = new List<RectTransform>
        {
            (RectTransform)Button<ButtonContinueMission>("Continue", buttons, "CONTINUE").transform,
            (RectTransform)Button<ButtonAbortMission>("Abort", buttons, "ABORT").transform,
        };
        mission.ScrollAreaForButton = Add<StaticScrollbarArea>("TapArea", buttons);

        Fill(mission);
        // The progress bar tints its fill and the node made from the template for each mission node.
        mission.MissionProgressbar.Fill.gameObject.AddComponent<Image>();
        mission.MissionProgressbar.TProgressNode.gameObject.AddComponent<Image>();
        Label(mission.LoadingObject, "LOADING");
        // An enemy slot starts empty; its picture shows while an enemy stands there.
        foreach (EnemyBehaviour enemy in mission.Enemies) Hide(enemy.EnemySprite);
        // Choices show only during a split, Continue/Abort only after a death.
        foreach (ButtonChoice choice in mission.MissionButtons) Hide(choice);
        foreach (RectTransform button in mission.ContinueButtons) Hide(button);
    }

    /// <summary>One line of the stats window: the stat's name and its amount.</summary>
    private static Text StatAmount(Component window, string name, string caption)
    {
        Transform line = Node(name, window);
        Label(line, caption);
        return Add<Text>("Amount", line);
    }
}
