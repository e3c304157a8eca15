/*
 * Switches the debug mission mode and shows the three mission slots only while it is on. A click
 * flips DebugMode in the player's mission list and refreshes. Refreshing copies the stored mission
 * indices into each slot's field, lets each slot parse, clamp and title its value, then sets the
 * slots' visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DebugMissionToggle : MonoBehaviour, IPointerClickHandler
{
    public DebugMissionItem Mission1;
    public DebugMissionItem Mission2;
    public DebugMissionItem Mission3;

    Toggle _toggle;

    void Awake()
    {
        _toggle = GetComponent<Toggle>();
    }

    void OnEnable()
    {
        UpdateValue();
    }

    public void UpdateValue()
    {
        if (_toggle == null)
            _toggle = GetComponent<Toggle>();

        // The toggle's check state is overwritten from DebugMode on every refresh, so the stored
        // flag decides the mode.
        _toggle.isOn = PlayerData.MissionListII.DebugMode;

        Mission1.GetComponent<InputField>().text = "" + PlayerData.MissionListII.Mission1;
        Mission2.GetComponent<InputField>().text = "" + PlayerData.MissionListII.Mission2;
        Mission3.GetComponent<InputField>().text = "" + PlayerData.MissionListII.Mission3;

        Mission1.UpdateValue();
        Mission2.UpdateValue();
        Mission3.UpdateValue();

        if (_toggle.isOn)
        {
            Mission1.gameObject.SetActive(true);
            Mission2.gameObject.SetActive(true);
            Mission3.gameObject.SetActive(true);
        }
        else
        {
            Mission1.gameObject.SetActive(false);
            Mission2.gameObject.SetActive(false);
            Mission3.gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerData.MissionListII.DebugMode = !PlayerData.MissionListII.DebugMode;
        UpdateValue();
    }
}
