/*
 * Holds global state shared across scenes: scene names, timing and game-over constants, and
 * references to the current scene managers. The managers set those references themselves; for
 * example, AchNotifManager does so in Awake and clears it in OnDestroy. It also holds service
 * objects created once, and the per-mission selections and speech texts.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StatePlayer
{
    /// <summary>
    /// 0.3 s is the delay used by dialog buttons and CameraGlitchFX; 0.17 s is the delay used by
    /// plain menu buttons.
    /// </summary>
    public const float ButtonGlitchInterval = 0.3f;
    public const float ButtonFlashInterval = 0.17f;


    public const string MissionScene = "PrototypeMission";
    #region Menu Scene Related
    public const string MainMenuScene = "PrototypeMenu";
    public const string FrontMenuScene = "PrototypeFrontMenu";
    #endregion
    public const string IntroScene = "Intro";
    public const string OutroScene = "Outro";

    public const int FirstGameOverWarning = 1;
    public const int GameOverThreshold = 4;
    public const float NearHeatModifier = 0.8f;

    /// <summary>
    /// Each manager reference stays null until the matching component registers itself.
    /// </summary>
    public static MissionManager MissionManager;
    public static MainMenuManager MainMenuManager;
    public static FrontMenuManager FrontManager;
    public static TutorialManager TutorialManager;
    public static MusicManager MusicManager;

    public static AchNotifManager AchievementNotification;
    public static BattleReport BattleReport;
    /// <summary>
    /// These plain objects are created once with the static class and live for the whole run.
    /// </summary>
    public static ShareManager ShareManager = new ShareManager();
    public static PlayerState LastState = PlayerState.None;
    public static RateManager RateManager = new RateManager();
    public static WPManager WPManager = new WPManager();

    public static List<int> SelectedAgents = new List<int>();
    /// <summary>
    /// -1 is the starting value; -2 marks the main mission, as tested by IsMainMission.
    /// </summary>
    public static int SelectedMission = -1;
    public static string NewsHeadline = string.Empty;
    public static string MissionSpeech = string.Empty;
    public static string GameOverSpeech = string.Empty;
    public static string NearHeatSpeech = string.Empty;
    public static List<string> FunderSpeeches = new List<string>();
    public static AnalyticsManager Analytics = null;
    public static bool IsMainMission
    {
        get
        {
            return SelectedMission == -2;
        }
    }
    /// <summary>
    /// True as soon as any entry is zero or more. Negative entries do not count as a selection, and
    /// an empty list gives false.
    /// </summary>
    public static bool IsAgentSelected
    {
        get
        {
            bool r = false;
            foreach (int i in SelectedAgents)
            {
                if (i >= 0)
                {
                    r = true;
                    break;
                }
            }
            return r;
        }
    }
}
