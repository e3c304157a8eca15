/*
 * Parses mission source text into mission models and sorts them by stat type, alongside background
 * sprites and per-stat thumbnails. Initialize must run before the mission list properties are
 * read, since they stay null until then, and each call rebuilds every list from scratch. Hidden
 * fields hold debug settings plus the name and type labels built during parsing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so the background sprite set shows as a nested group in the owning asset's
/// inspector.
/// </summary>
[System.Serializable]
public class MissionBackground
{
    public Sprite CityMorning;
    public Sprite CityDark;
    public Sprite CityOrange;
    public Sprite CityRed;
    public Sprite CorridorGreen;
    public Sprite CorridorYellow;
    public Sprite CorridorRed;
    public Sprite CorridorDark;
    public Sprite JunggleMorning;
    public Sprite JungleAfternoon;
    public Sprite JungleNightStar;
    public Sprite JungleNightDark;
    public Sprite LowClassPrison;
    public Sprite HighClassPrison;
    public Sprite LabBuilding;
    public Sprite LabRobotic;
    public Sprite HouseInterior1;
    public Sprite HouseInterior2;
    public Sprite HouseOutdoor1;
    public Sprite HouseOutdoor2;
}

public class MissionListII : ScriptableObject
{
    public TextAsset        MissionSource;
    /// <summary>
    /// Hidden from the inspector but still serialized, as public fields in Unity are.
    /// </summary>
    [HideInInspector]
    public bool             DebugMode = false;
    [HideInInspector]
    public int              Mission1;
    [HideInInspector]
    public int              Mission2;
    [HideInInspector]
    public int              Mission3;

    public MissionBackground BackgroundMission;

    public List<Sprite>     LethalityThumbs;
    public List<Sprite>     StealthThumbs;
    public List<Sprite>     BrainThumbs;
    public List<Sprite>     CharmThumbs;
    public List<Sprite>     SpecialThumbs;

    /// <summary>
    /// Initialize replaces MissionTypes and MissionNames with new lists, so any saved values are
    /// discarded on each call.
    /// </summary>
    [HideInInspector]
    public List<string>     MissionTypes;
    [HideInInspector]
    public List<string>     MissionNames;

    /// <summary>
    /// Assigned only by Initialize; null until it runs.
    /// </summary>
    public List<NodeMaker.Model.Mission> AllMissions { get; private set; }
    
    public List<NodeMaker.Model.Mission> StealthMissions { get; private set; }
    public List<NodeMaker.Model.Mission> BrainMissions { get; private set; }
    public List<NodeMaker.Model.Mission> CharmMissions { get; private set; }
    public List<NodeMaker.Model.Mission> LethalityMissions { get; private set; }

    /// <summary>
    /// Parses MissionSource, numbers missions in source order and files each under its stat list.
    /// </summary>
    public void Initialize()
    {
        List<NodeMaker.Model.Mission> missions;
        // MissionSource must be assigned; its whole text goes to the importer in one call.
        missions = NodeMaker.Model.MissionImporter.GetMissionData(MissionSource.text);

        MissionTypes = new List<string>();
        MissionNames = new List<string>();

        AllMissions = new List<NodeMaker.Model.Mission>();
        StealthMissions = new List<NodeMaker.Model.Mission>();
        BrainMissions = new List<NodeMaker.Model.Mission>();
        CharmMissions = new List<NodeMaker.Model.Mission>();
        LethalityMissions = new List<NodeMaker.Model.Mission>();

        // IDs are source positions, so MissionID, AllMissions and MissionNames all line up by
        // index.
        int missionIndex = 0;
        foreach (var M in missions)
        {
            M.MissionID = missionIndex;
            MissionNames.Add(M.Title);
            AllMissions.Add(M);

            // A mission of any other type stays in AllMissions and MissionNames but gets no
            // MissionTypes entry, so MissionTypes can be shorter; its labels carry the mission
            // index themselves.
            switch(M.MissionType)
            {
                case MissionStatType.Brain:
                {
                    BrainMissions.Add(M);
                    // For example, the mission at index 3 with type Brain gets the label "[3][B]".
                    MissionTypes.Add("[" + missionIndex + "][B]");
                    break;
                }
                case MissionStatType.Charm:
                {
                    CharmMissions.Add(M);
                    MissionTypes.Add("[" + missionIndex + "][C]");
                    break;
                }
                case MissionStatType.Lethality:
                {
                    LethalityMissions.Add(M);
                    MissionTypes.Add("[" + missionIndex + "][L]");
                    break;
                }
                case MissionStatType.Stealth:
                {
                    StealthMissions.Add(M);
                    MissionTypes.Add("[" + missionIndex + "][S]");
                    break;
                }
                default:
                    break;
            }

            missionIndex++;
        }
    }
}
