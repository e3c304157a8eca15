/*
 * Fills the main mission's progress bar. It scales ProgressFill along x to CurrentProgress /
 * MaxProgress and labels the bar with the progress kind and a "current/max" count. Demo, last,
 * trial and finale missions get an empty bar at scale 0. Types other than the five named kinds get
 * an empty label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressItemMG : MonoBehaviour {

    public Image ProgressFill;
    public Text Description, ProgressAmount;

    public void SetItem()
    {
        // Only x is changed; y and z keep the fill's existing scale. The float casts make the
        // ratio fractional, e.g. 3 of 4 gives 0.75.
        Vector3 temp = ProgressFill.transform.localScale;
        
        if (PlayerData.MainMissionManager.MissionType == MainMissionType.DemoMission ||
            PlayerData.MainMissionManager.MissionType == MainMissionType.LastMission ||
            PlayerData.MainMissionManager.MissionType == MainMissionType.TrialMission ||
            PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission)
            temp.x = 0f;
        else
            temp.x = ((float)PlayerData.MainMissionManager.CurrentProgress / (float)PlayerData.MainMissionManager.MaxProgress);

        string txt = string.Empty;
        switch (PlayerData.MainMissionManager.MissionType)
        {
            case MainMissionType.AgencyMission:
                txt = "Fame";
                break;
            case MainMissionType.FunderMission:
                txt = "Affection";
                break;
            case MainMissionType.HeatMission:
                txt = "Heat";
                break;
            case MainMissionType.MoneyMission:
                txt = "Money";
                break;
            case MainMissionType.WeekMission:
                txt = "Week";
                break;
            default: break;
        }

        ProgressFill.transform.localScale = temp;
        Description.text = txt;
        // The count is written for every type, including those whose bar is empty.
        ProgressAmount.text = string.Empty + PlayerData.MainMissionManager.CurrentProgress + "/" + PlayerData.MainMissionManager.MaxProgress;
    }
}
