/*
 * Node component holding two alternative act nodes, fulfilled and unfulfilled, plus a funder ID,
 * an affection condition and an affection value.
 */
using UnityEngine;

public class FunderNodeIII : BaseNodeIII
{
    public ActNodeIII FulfilledAct;
    public ActNodeIII UnfulfilledAct;

    [HideInInspector]
    public int FunderID;
    [HideInInspector]
    public FunderAffectionCondition Condition;
    [HideInInspector]
    public int Affection;
	
    /// <summary>
    /// Scans PlayerData.FunderData in order and returns the first entry whose ID equals FunderID,
    /// or null when none matches.
    /// </summary>
    public FunderData GetFunderData()
    {
        FunderData data = null;
        foreach (var funder in PlayerData.FunderData)
        {
            if (funder.ID == FunderID)
            {
                data = funder;
                break;
            }
        }

        return data;
    }
}
