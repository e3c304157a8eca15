/*
 * Asset holding the demo, trial and last missions, the mission list and source text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionList : ScriptableObject
{
    public FieldMission DemoMission;
    public FieldMission TrialMission;
    public FieldMission LastMission;

    public List<BaseMission> Missions;
    
    public TextAsset FieldMissionSource;

}
