/*
 * Asset grouping field missions into four lists, one per agent stat.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionList : ScriptableObject
{
    public List<FieldMission> StealthMissions;
    public List<FieldMission> BrainMissions;
    public List<FieldMission> CharmMissions;
    public List<FieldMission> LethalityMissions;
}
