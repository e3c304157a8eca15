/*
 * Holds one debug mission slot. It parses its InputField into a mission index, clamps it to the
 * list of all missions, and shows that mission's title.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class DebugMissionItem : MonoBehaviour
{
    public int MissionOrder;
    public Text MissionTitle;

    InputField _inputfield;

    void Awake()
    {
        _inputfield = GetComponent<InputField>();
    }

    public void UpdateValue()
    {
        if (_inputfield == null)
            _inputfield = GetComponent<InputField>();

        // Non-numeric or empty text keeps the current mission.
        int newvalue;
        if (!int.TryParse(_inputfield.text, out newvalue))
            newvalue = MissionOrder;

        // With ten missions the range is 0 to 9, so "15" becomes 9 and "-3" becomes 0, and the
        // field is rewritten with the result.
        newvalue = Mathf.Clamp(newvalue, 0, PlayerData.MissionListII.AllMissions.Count - 1);

        MissionOrder = newvalue;

        _inputfield.text = "" + newvalue;

        MissionTitle.text = PlayerData.MissionListII.AllMissions[newvalue].Title;
    }
}
