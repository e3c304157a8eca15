/*
 * Asset of tunable numbers for mission scaling, node counts, agent growth, heat punishment and
 * funder affection, with default values.
 */
using UnityEngine;

public class GameSettings : ScriptableObject
{
    /// <summary>
    /// These initializers are only defaults; values saved in the asset through the inspector take
    /// precedence.
    /// </summary>
    public int MissionLevelCap = 9;

    public float MLevelToReward = 10.0f;
    public float MLevelToDifficulties = 25.0f;
    public float MRewardToSlot = 0.25f;
    
    public float MRewardToGold = 100.0f;
    public float MRewardToFame = 10.0f;

    public int  MinPossibleNode = 3;
    public int  MaxPossibleNode = 7;
    public int  MaxNodeOption = 4;

    public float MLevelToExp        = 50.0f;
    public float MLevelToHeat       = 50.0f;
    
    public int AgentLevelCap = 9;
    public int AgentStatCap = 99;

    public float AStartStat         = 8.0f;
    public float ALevelToStat       = 5.0f;

    public int AgentLevelUpPrice = 50;

    public int MaxHeatPerLevel              = 150;
    public float PunishmentPointPerLevel    = 10.0f;
    public float PunishmentDeathPoint       = 6.0f;
    public float PunishmentMoneyPoint       = 0.001f;
    public float HeatRefreshPerPoint        = 50.0f;
    /// <summary>
    /// The default affection range spans 120 points, from -20 up to 100.
    /// </summary>
    public float FunderMaxAffection         = 100.0f;
    public float FunderMinAffection         = -20.0f;
    public float FunderInc                  = 7.5f;
    public float FunderDec                  = 3.0f;

}
