/*
 * Debug mission manager that lets a mission scene run on its own. It loads saved data, builds the
 * mission list and agent roster from inspector values, and registers itself in StatePlayer. It
 * also spawns the music and analytics managers from Resources when they are absent. During play,
 * Update drives node playback whenever the inherited state is Idle and nodes are queued. The Space
 * key cycles a SplitMode that overrides split-node win probabilities.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionManagerDebug : MissionManager
{
    public int AgentCount;
    public int AgentLevel;

    public bool MatchAgent = false;

    public bool IsMainMission;
    public int MissionOrder = 0;

    public int MissionLevel;

    public SplitMode Mode = SplitMode.Default;

    private void Awake()
    {
        DebugInit();
        StatePlayer.MissionManager = this;
        if (StatePlayer.MusicManager == null)
        {
            MusicManager musicManager = Resources.Load<MusicManager>("MusicManager");
            Instantiate(musicManager);
        }

        if(StatePlayer.Analytics == null)
        {
            AnalyticsManager am = Resources.Load<AnalyticsManager>("AnalyticsManager");
            Instantiate(am);
        }
        
        State = MissionState.None;
    }

    private void DebugInit()
    {
        SaveGameManager.LoadAllData();
        // Missions are built before agents because the MatchAgent path in initAgents reads the
        // mission just created.
        initMissions();
        initAgents();
    }

    private void initMissions()
    {
        // Example: a MissionLevel of 0 becomes 1, and a value above
        // PlayerData.Settings.MissionLevelCap becomes the cap.
        MissionLevel = Mathf.Clamp(MissionLevel, 1, PlayerData.Settings.MissionLevelCap);
        if(IsMainMission){
            PlayerData.GameMode = GameVersionMode.Full;
            // MissionOrder is clamped to a valid index; for example, 7 with five main missions
            // selects index 4.
            int missionID = Mathf.Clamp(MissionOrder, 0, PlayerData.MainMissionManager.Missions.Count - 1);
            PlayerData.MainMissionManager.SetActiveMission(missionID);
            StatePlayer.SelectedMission = -2;
        }else{
            var missions = PlayerData.MissionListII.AllMissions;

            int missionIndex = Mathf.Clamp(MissionOrder, 0, missions.Count - 1);
            PlayerData.MissionData = new List<MissionData>();
            // Three MissionData entries are generated from the same mission template at
            // MissionLevel, and the first one is selected.
            for (int i = 0; i < 3; i++)
            {
                var missionData = MissionUtility.GenerateMissionData(missions[missionIndex], MissionLevel);
                print("fame: " + missionData.FameReward + " || money: " + missionData.MoneyReward);
                PlayerData.MissionData.Add(missionData);
            }

            StatePlayer.SelectedMission = 0;
        }

    }

    private void initAgents()
    {
        // Between one and four agents are created: an AgentCount of 0 gives 1, and an AgentCount
        // of 9 gives 4.
        int ac = Mathf.Clamp(AgentCount, 1, 4);

        AgentLevel = Mathf.Clamp(AgentLevel, 1, PlayerData.Settings.AgentLevelCap);

        PlayerData.PlayerAgent = new List<AgentData>();
        StatePlayer.SelectedAgents = new List<int>();
        for (int i = 0; i < ac; i++)
        {
            AgentData ad = null;
            if(MatchAgent)
            {
                AgentType at = AgentType.None;
                // Random.Range with ints excludes the upper bound, so 0 to 4 gives Male and 5 to 9
                // gives Female, an even split.
                AgentGender ag = Random.Range(0, 10) < 5 ? AgentGender.Male : AgentGender.Female;

                MissionStatType mt = MissionStatType.Brain;
                // Reads StatePlayer.IsMainMission to pick the source: either the current main
                // mission's FieldMission stat type, or the stat type of the mission behind the
                // first generated MissionData entry.
                if(StatePlayer.IsMainMission)
                {
                    mt = PlayerData.MainMissionManager.CurrentMission.GetComponent<FieldMission>().StatType;
                }
                else
                {
                    mt = MissionUtility.GetMissionFromList(PlayerData.MissionData[0].ID).MissionType;
                }

                print("MT: " + mt);
                // Each mission stat maps to one agent type; an unlisted stat leaves
                // AgentType.None.
                switch (mt)
                {
                    case MissionStatType.Brain:
                        at = AgentType.Investigator;
                        break;
                    case MissionStatType.Charm:
                        at = AgentType.Swindler;
                        break;
                    case MissionStatType.Lethality:
                        at = AgentType.Hitman;
                        break;
                    case MissionStatType.Stealth:
                        at = AgentType.Infiltrator;
                        break;
                    default:
                        break;
                }

                ad = AgentUtility.RandomizeAgentData(AgentLevel, AgentLevel, ag, at);
            }
            else
            {
                ad = AgentUtility.RandomizeAgentData(AgentLevel, AgentLevel);
            }
            

            PlayerData.PlayerAgent.Add(ad);
            StatePlayer.SelectedAgents.Add(i);
        }
    }

    private void Start()
    {
        // Started by name, so the fstart coroutine must be defined on this type or a base class.
        StartCoroutine("fstart");
    }
    private void OnDestroy()
    {
        StatePlayer.MissionManager = null;
    }
    private void Update()
    {
        // Plays the next node only while the inherited state is Idle and the list of current nodes
        // is non-empty.
        if (State == MissionState.Idle && _currentnodes != null && _currentnodes.Count > 0)
        {
            playNode();
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            nextSplitMode();
        }
    }

    /// <summary>
    /// AlwaysWin forces 100 and AlwaysLose forces 0; Default defers to the base calculation.
    /// </summary>
    protected override int getNodeProbability(SplitNodeIII node)
    {
        int val = 0;

        if(Mode == SplitMode.AlwaysWin)
        {
            val = 100;
        }
        else if(Mode == SplitMode.AlwaysLose)
        {
            val = 0;
        }
        else
        {
            val = base.getNodeProbability(node);
        }

        print("prob: " + val);
        return val;
    }


    /// <summary>
    /// Cycles Default, AlwaysWin, AlwaysLose and back to Default; any other value also returns to
    /// Default.
    /// </summary>
    private void nextSplitMode()
    {
        if (Mode == SplitMode.Default)
        {
            Mode = SplitMode.AlwaysWin;
        }
        else if (Mode == SplitMode.AlwaysWin)
        {
            Mode = SplitMode.AlwaysLose;
        }
        else
        {
            Mode = SplitMode.Default;
        }

        print("++ " + Mode + " activated +++");
    }
}
