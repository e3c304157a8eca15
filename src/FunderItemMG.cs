/*
 * Shows the name and affection bar of the funder whose ID matches the mission's FunderID. With no
 * match, the labels keep their previous values.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunderItemMG : MonoBehaviour {

    public Text FunderName;
    public FunderAffectionBar FunderBar;

    public void SetMission(MissionData data)
    {
        FunderData d = null;
        foreach (FunderData f in PlayerData.FunderData)
        {
            if (f.ID == data.FunderID)
            {
                d = f;
                break;
            }
        }

        if (d != null)
        {
            FunderName.text = ""+d.Name;
            FunderBar.Set(d);
        }
    }
}
