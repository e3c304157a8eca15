/*
 * Debug control that copies the three mission indices chosen in the mission items into the
 * player's mission list after the glitch interval. It then calls the save manager's mission reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ApplyMissionButton : MonoBehaviour, IPointerClickHandler
{
    public DebugMissionToggle ToggleMission;

    bool _clicked;

    void OnDisable()
    {
        _clicked = false;
        StopAllCoroutines();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
        {
            _clicked = true;
            StartCoroutine("click");
        }
    }

    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        // Each MissionOrder is the clamped index last set by that item's UpdateValue, not the raw
        // field text.
        PlayerData.MissionListII.Mission1 = ToggleMission.Mission1.MissionOrder;
        PlayerData.MissionListII.Mission2 = ToggleMission.Mission2.MissionOrder;
        PlayerData.MissionListII.Mission3 = ToggleMission.Mission3.MissionOrder;

        SaveGameManager.ResetMissionData();

        _clicked = false;
    }
}
