/*
 * Tracks the agency's current level and fame, with level definitions cloned from the AgencyData
 * resource. Fame thresholds come from a formula instead of from data. UnlockLevelRewards walks
 * every level from 1 up to the current one, marks the matching funders, items and vacations
 * unlocked in PlayerData, and then saves those three lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgencyManager
{
    public int CurrentLevel;
    public int Fame;
    public List<AgencyLevel> AgencyLevels;

    public AgencyManager()
    {
        CurrentLevel = 1;
        Fame = 0;

        AgencyLevels = new List<AgencyLevel>();
        AgencyData data = Resources.Load<AgencyData>("AgencyData");
        foreach (AgencyLevel level in data.AgencyLevels)
        {
            AgencyLevels.Add(level.Clone());
        }
    }

    /// <summary>
    /// UnlockLevelRewards starts at index 1 and never reads index 0, so the highest level is Count
    /// - 1; for example, 11 entries give a cap of 10.
    /// </summary>
    public int AgencyLevelCap
    {
        get { return AgencyLevels.Count - 1; }
    }

    /// <summary>
    /// Returns the fame needed to reach the next level, clamped to the cap. At level 1 the next
    /// level is 2, which gives 55. At the cap it returns the cap level's own lower bound.
    /// </summary>
    public int GetFameCap()
    {
        int nextLevel = Mathf.Clamp(CurrentLevel + 1, 1, AgencyLevelCap);
        return GetFameLowerBound(nextLevel);
    }

    /// <summary>
    /// Adds (3i² + 2.5i) × 10 for each i from 1 to agencyLevel - 1, then truncates. Level 1 gives
    /// 0, level 2 gives 55, and level 3 gives 55 + 170 = 225.
    /// </summary>
    public int GetFameLowerBound(int agencyLevel)
    {
        float totalFame = 0f;
        float level = agencyLevel - 1f;
        float a = 3f;
        float b = 2.5f;
        float c = 10f;

        for (int i = 1; i <= level; i++)
        {
            totalFame += ((a * Mathf.Pow(i, 2f)) + (b * i)) * c;
        }

        return (int)totalFame;
    }

    public void UnlockLevelRewards()
    {
        // CurrentLevel must not exceed AgencyLevelCap, or the indexer throws. Each call starts
        // again from level 1, so rewards from earlier levels are set to unlocked again, which
        // leaves their status unchanged.
        for (int level = 1; level <= CurrentLevel; level++)
        {
            foreach (AgencyReward reward in AgencyLevels[level].Rewards)
            {
                switch (reward.RewardType)
                {
                    case AgencyRewardType.Funder:
                        unlockFunder(reward.ID);
                        break;
                    case AgencyRewardType.Item:
                        unlockItem(reward.ID);
                        break;
                    case AgencyRewardType.Vacation:
                        unlockVacation(reward.ID);
                        break;
                    default:
                        break;
                }
            }
        }

        SaveGameManager.SaveFunderData();
        SaveGameManager.SaveItemData();
        SaveGameManager.SaveVacationData();
    }

    /// <summary>
    /// A reward ID with no matching item is skipped without error, and only the first match is
    /// changed; the vacation and funder helpers below work the same way.
    /// </summary>
    private void unlockItem(int id)
    {
        foreach (ItemData item in PlayerData.ItemData)
        {
            if (item.ID == id)
            {
                item.Status = ItemStatus.Unlocked;
                break;
            }
        }
    }

    private void unlockVacation(int id)
    {
        foreach (VacationData vacation in PlayerData.VacationData)
        {
            if (vacation.ID == id)
            {
                vacation.Status = VacationItemStatus.Unlocked;
                break;
            }
        }
    }

    private void unlockFunder(int id)
    {
        foreach (FunderData funder in PlayerData.FunderData)
        {
            if (funder.ID == id)
            {
                funder.Status = FunderStatus.Unlocked;
                break;
            }
        }
    }
}
