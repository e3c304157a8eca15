/*
 * Keeps the runtime list of achievements, where each achievement's list position equals its AchID
 * value. Construction clones the templates from the "Achievement" resource, then gives each one
 * its index as its ID and a target from getMaxProgress, which reads PlayerData.FunderData and
 * PlayerData.Agency at that moment. UpdateAchievement recomputes CurrentProgress from PlayerData
 * for the IDs it handles; other IDs are not recomputed here. SetAchievementComplete unlocks one
 * achievement and saves, ResetData clears progress on locked achievements, and DeleteData relocks
 * every achievement and clears all progress.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementManager
{
    public List<AchievementData> Achievements = new List<AchievementData>();

    public AchievementManager()
    {
        initialize();
    }

    private void initialize()
    {
        // Each template is cloned, so later progress changes do not alter the entries of the
        // loaded asset.
        AchievementList defaultAchievement = Resources.Load<AchievementList>("Achievement");
        Achievements = new List<AchievementData>();

        // The loop runs over every AchID rather than over the asset's entries, so the list
        // position of each clone matches its AchID value.
        for (int i = 0; i < AchID.TotalAchievement; i++)
        {
            if (i >= 0 && i < defaultAchievement.Data.Count)
                Achievements.Add(defaultAchievement.Data[i].Clone());

            // Any ID stored in the asset is replaced by the list index here.
            Achievements[i].ID = i;

            Achievements[i].MaxProgress = getMaxProgress(i);
        }
    }

    /// <summary>
    /// Gives the target progress for one achievement. Any ID not listed, such as FirstStep, needs a
    /// single step. MaxProgress is set from this method only in initialize, so targets taken from
    /// PlayerData reflect its state at construction.
    /// </summary>
    public int getMaxProgress(int achID)
    {
        int maxProgress = 1;

        switch (achID)
        {
            case AchID.CasketBudget:
                maxProgress = 50;  
                break;
            case AchID.PartOfTheProcess:
                maxProgress = 50;
                break;
            case AchID.GetTrumped:
                maxProgress = 10;
                break;
            case AchID.UpsideDown:
                maxProgress = 2;
                break;
            case AchID.TheAnswer:
                maxProgress = 42;
                break;
            case AchID.ThievesGuild:
                maxProgress = 10;
                break;
            case AchID.Creed:
                maxProgress = 10;
                break;
            case AchID.PublicEnemy:
                maxProgress = 3;
                break;
            case AchID.Scrooge:
                maxProgress = 1000000;
                break;
            case AchID.TheDictator:
                // The target is funder 10's ally threshold. If no funder has that ID the target is
                // 0, and Completed is then true at once.
                maxProgress = getFunderAllyPoint(10);
                break;
            case AchID.TooBigToFail:
                maxProgress = getFunderAllyPoint(11);
                break;
            case AchID.BusyYear:
                maxProgress = 100;
                break;
            case AchID.WaitForIt:
                // With N agency levels loaded the cap is N - 1; for example, 11 levels give a
                // target of 10, which updateWaitForIt compares against CurrentLevel.
                maxProgress = PlayerData.Agency.AgencyLevelCap;
                break;
            default:
                maxProgress = 1;
                break;
        }

        return maxProgress;
    }

    /// <summary>
    /// Searches the funders in order and stops at the first one with this ID. The int cast
    /// truncates the affection threshold, so a value of 74.9 becomes 74.
    /// </summary>
    private int getFunderAllyPoint(int funderID)
    {
        int achievementPoint = 0;

        foreach (FunderData funder in PlayerData.FunderData)
        {
            if(funder.ID == funderID)
            {
                achievementPoint = (int)funder.AllyPoint.AffectionValue;
                break;
            }
        }

        return achievementPoint;
    }

    /// <summary>
    /// Only rewrites CurrentProgress for the given achievement; it never changes Status and never
    /// saves. Unlocking is done separately through SetAchievementComplete.
    /// </summary>
    public void UpdateAchievement(int achID)
    {
        switch (achID)
        {
            case AchID.AngelInvestor:
                updateAngelInvestor();    
                break;
            case AchID.TheAnswer:
                updateTheAnswer();
                break;
            case AchID.ThievesGuild:
                updateThievesGuild();
                break;
            case AchID.The47:
                updateThe47();
                break;
            case AchID.Scrooge:
                updateScrooge();
                break;
            case AchID.TheDictator:
                updateTheDictator();
                break;
            case AchID.TooBigToFail:
                updateTooBigToFail();
                break;
            case AchID.WaitForIt:
                updateWaitForIt();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Progress is 1 as soon as any funder has ally status, and 0 otherwise, so it drops back to 0
    /// if no funder is an ally any longer.
    /// </summary>
    private void updateAngelInvestor()
    {
        int progress = 0;
        foreach (FunderData funderData in PlayerData.FunderData)
        {
            if (FunderUtility.GetFunderAffectionStatus(funderData) == FunderAffectionType.ALLY)
            {
                progress = 1;
                break;
            }
        }

        Achievements[AchID.AngelInvestor].CurrentProgress = progress;
    }

    private void updateTheAnswer()
    {
        int progress = 0;
        progress = PlayerData.PlayerAgent.Count;

        Achievements[AchID.TheAnswer].CurrentProgress = progress;
    }

    /// <summary>
    /// Counts only Infiltrator agents toward the target of 10.
    /// </summary>
    private void updateThievesGuild()
    {
        int progress = 0;

        foreach(AgentData agent in PlayerData.PlayerAgent)
        {
            if(agent.Job == AgentType.Infiltrator)
            {
                progress++;
            }
        }

        Achievements[AchID.ThievesGuild].CurrentProgress = progress;
    }

    /// <summary>
    /// Money is copied as it is, so progress can go past the 1000000 target and Completed still
    /// holds.
    /// </summary>
    private void updateScrooge()
    {
        int progress = 0;

        progress = PlayerData.Money;

        Achievements[AchID.Scrooge].CurrentProgress = progress;
    }

    /// <summary>
    /// Progress is 1 once any Hitman reaches the agent level cap set in Settings, and 0 otherwise.
    /// </summary>
    private void updateThe47()
    {
        int progress = 0;

        foreach (AgentData agent in PlayerData.PlayerAgent)
        {
            if (agent.Job == AgentType.Hitman)
            {
                if(agent.Level >= PlayerData.Settings.AgentLevelCap)
                {
                    progress = 1;
                    break;
                }
            }
        }

        Achievements[AchID.The47].CurrentProgress = progress;
    }

    private void updateTheDictator()
    {
        int funderID = 10;

        int progress = getFunderProgress(funderID);

        Achievements[AchID.TheDictator].CurrentProgress = progress;
    }

    private void updateTooBigToFail()
    {
        int funderID = 11;

        int progress = getFunderProgress(funderID);

        Achievements[AchID.TooBigToFail].CurrentProgress = progress;
    }

    /// <summary>
    /// Returns the Affection value of the first funder with this ID, or 0 if there is none.
    /// </summary>
    private int getFunderProgress(int funderID)
    {
        int progress = 0;

        foreach (FunderData funderData in PlayerData.FunderData)
        {
            if (funderData.ID == funderID)
            {
                progress = funderData.Affection;
                break;
            }
        }

        return progress;
    }

    private void updateWaitForIt()
    {
        int progress = 0;

        progress = PlayerData.Agency.CurrentLevel;

        Achievements[AchID.WaitForIt].CurrentProgress = progress;
    }

    /// <summary>
    /// The id must be in the range 0 to 22, because the list indexer throws for anything outside
    /// it. The new status is saved immediately.
    /// </summary>
    public void SetAchievementComplete(int id)
    {
        Achievements[id].Status = AchievementStatus.Unlocked;
        SaveGameManager.SaveAchievement();
    }

    /// <summary>
    /// Unlocked achievements keep their progress. Only locked ones go back to 0, so partial
    /// progress is lost but earned achievements remain.
    /// </summary>
    public void ResetData()
    {
        foreach(AchievementData achievementData in Achievements)
        {
            if (achievementData.Status == AchievementStatus.Locked)
            {
                achievementData.CurrentProgress = 0;
            }
        }
    }

    /// <summary>
    /// Unlike ResetData, this also relocks every achievement, and it does not save anything.
    /// </summary>
    public void DeleteData()
    {
        foreach (AchievementData achievementData in Achievements)
        {
            achievementData.Status = AchievementStatus.Locked;
            achievementData.CurrentProgress = 0;
        }
    }
}
