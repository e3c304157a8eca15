/*
 * Serializable pair of a reward kind and a target ID, which AgencyManager uses to choose the
 * funder, item or vacation to unlock. Clone copies both fields.
 */
using UnityEngine;

[System.Serializable]
public class AgencyReward
{
    public AgencyRewardType RewardType;
    public int ID;

    public AgencyReward()
    {

    }

    public AgencyReward Clone()
    {
        AgencyReward clone = new AgencyReward();

        clone.RewardType = RewardType;
        clone.ID = ID;

        return clone;
    }
}
