/*
 * Serializable definition of one agency level: a name and the rewards granted for reaching it.
 * Clone also clones each reward, so the copy's list is independent of the source's list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AgencyLevel
{
    public string LevelName;
    public List<AgencyReward> Rewards;

    public AgencyLevel()
    {

    }

    public AgencyLevel Clone()
    {
        AgencyLevel clone = new AgencyLevel();

        clone.LevelName = LevelName;
        clone.Rewards = new List<AgencyReward>();

        foreach (AgencyReward reward in Rewards)
        {
            clone.Rewards.Add(reward.Clone());
        }

        return clone;
    }
}
