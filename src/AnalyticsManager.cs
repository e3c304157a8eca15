/*
 * Sends mission and story-progress events to Google Analytics through a persistent object. It
 * registers itself in StatePlayer.Analytics on Awake, opens the session on Start and closes it
 * when the application quits.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public GoogleAnalyticsV3 GoogleAnalytics;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        StatePlayer.Analytics = this;
    }

    private void Start()
    {
        GoogleAnalytics.StartSession();
    }

    private void OnApplicationQuit()
    {
        GoogleAnalytics.StopSession();
    }

    public void LogMission()
    {
        EventHitBuilder builder = new EventHitBuilder();

        string category = "TakeMission";
        string label = StatePlayer.IsMainMission ? "Main" : "Pilihan";
        string act = string.Empty;

        // The action is the chosen mission's ID: the current main mission when IsMainMission is
        // set, otherwise the PlayerData.MissionData entry at StatePlayer.SelectedMission.
        if (StatePlayer.IsMainMission)
        {
            act = PlayerData.MainMissionManager.CurrentMission.ID;
        }
        else
        {
            act = PlayerData.MissionData[StatePlayer.SelectedMission].ID;
        }


        builder.SetEventCategory(category);
        builder.SetEventLabel(label);
        builder.SetEventAction(act);
        GoogleAnalytics.LogEvent(builder);
    }

    public void LogProgressStory()
    {
        EventHitBuilder builder = new EventHitBuilder();

        string category = "StoryProgress";
        // Only a category and a numeric value are sent; the value is the active main-mission
        // index.
        int act = PlayerData.MainMissionManager.ActiveMission;

        builder.SetEventCategory(category);
        builder.SetEventValue(act);

        GoogleAnalytics.LogEvent(builder);
    }
}
