/*
 * Asset choosing the default version mode and the mission indices for demo and trial modes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameVersion : ScriptableObject
{
    public GameVersionMode DefaultMode;
    
    public int DemoMainMission;
    public List<int> DemoMissionList;

    public int TrialMainMission;
    public List<int> TrialMissionList;

}
