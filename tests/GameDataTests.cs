/*
 * Checks that starting a new game loads the shared data the other tests and screens rely on. Each
 * named resource must load, the trial must be the default mode, and the agency, item, funder,
 * vacation, mission and story lists must hold enough entries of the kinds used elsewhere. A Play
 * is built first because that is what fills the static PlayerData that the assertions then read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    [Fact]
    public void ANewGameLoadsEveryAssetWithWhatTheJobsNeed()
    {
        // The instance is thrown away at once and kept only for the data it loads into PlayerData.
        new Play(null);
        foreach (string name in new[] { "GameSettings", "NameList", "ColorPreset", "AgentCustomization", "MissionListII", "DialogManager",
            "EnemyList", "GameVersion", "Characters", "ItemList", "FunderList", "VacationList", "MainMissionList", "AgencyData",
            "Achievement", "MusicManager", "AnalyticsManager", "_dummyitem" })
            Assert.NotNull(Resources.Load(name));
        Assert.Equal(GameVersionMode.Trial, PlayerData.GameVersion.DefaultMode);
        Assert.Equal(AchID.TotalAchievement, PlayerData.AchievementManager.Achievements.Count);

        Assert.True(PlayerData.Agency.AgencyLevelCap >= 2);
        // Across all agency levels, the rewards must use exactly three distinct reward types.
        Assert.Equal(3, PlayerData.Agency.AgencyLevels.SelectMany(l => l.Rewards).Select(r => r.RewardType).Distinct().Count());
        foreach (AgentStatType stat in new[] { AgentStatType.Brain, AgentStatType.Charm, AgentStatType.Lethality, AgentStatType.Stealth })
            Assert.Contains(PlayerData.ItemData, i => i.BuffType == stat);
        // Each funder's ID must equal its position in the list, so looking a funder up by ID or by
        // index gives the same entry.
        Assert.All(PlayerData.FunderData, f => Assert.Equal(PlayerData.FunderData.IndexOf(f), f.ID));
        Assert.Contains(PlayerData.FunderData, f => f.Status == FunderStatus.Unlocked);
        Assert.Contains(PlayerData.VacationData, v => v.Status == VacationItemStatus.Unlocked);

        // Three offers and a vacation's renewal, in the trial and in the full game.
        Assert.True(PlayerData.GameVersion.TrialMissionList.Count(i => i < PlayerData.MissionListII.AllMissions.Count) >= 4);
        // At least four missions must be open to an agency at level 1, the same count the trial
        // list above must reach.
        Assert.True(PlayerData.MissionListII.AllMissions.Count(m => m.MinAgency <= 1) >= 4);

        MainMissionList story = Resources.Load<MainMissionList>("MainMissionList");
        Assert.NotNull(story.TrialMission);
        Assert.NotNull(story.LastMission);
        // Each of the six mission kinds must appear at least once among the story missions'
        // components.
        foreach (System.Type kind in new[] { typeof(FieldMission), typeof(AgencyMission), typeof(FunderMission), typeof(HeatMission), typeof(MoneyMission), typeof(WeekMission) })
            Assert.Contains(story.Missions, m => m.GetComponent<BaseMission>().GetType() == kind);
        // The range is inclusive, so the trial's main mission is a valid index into the story but
        // never the first one.
        Assert.InRange(PlayerData.GameVersion.TrialMainMission, 1, story.Missions.Count - 1);
    }
}
