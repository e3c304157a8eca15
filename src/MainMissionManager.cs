/*
 * Holds the story's mission chain and its progress. The constructor copies the mission list from
 * resources; NextMission advances the index, saves it and calls SetActiveMission, which resolves
 * the index into CurrentMission, MissionType, MaxProgress and reward Data. UpdateProgress depends
 * on those values being set first, since it reads the live player value that matches the type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionManager {
	public List<BaseMission> Missions { get; set; }
	public BaseMission CurrentMission { get; set; }
	public int ActiveMission { get; private set; }
	public int CurrentProgress { get; set; }
	public int MaxProgress { get; private set; }
	public bool IsProgressMaxed {
		get { return (CurrentProgress>=MaxProgress)?true:false;}
	}
	public MainMissionType MissionType { get; private set; }
	public MissionData Data { get; private set; }
	
	public MainMissionManager() {
		// Loaded by asset name from a Resources folder and copied into a fresh list.
		MainMissionList loadedmissions = Resources.Load<MainMissionList>("MainMissionList");
		Missions = new List<BaseMission>();
		foreach(BaseMission m in loadedmissions.Missions){
			Missions.Add(m);
		}
	}

	public void NextMission() {
		var next= ActiveMission+1;
		ActiveMission=next;
		// Progress restarts at zero on every advance; saving runs for indices from 0 to
		// Missions.Count inclusive, while SetActiveMission runs for any index.
		CurrentProgress=0;
		if(next>=0 && next<=Missions.Count){
			SaveGameManager.SaveActiveMainMission();
			SaveGameManager.SaveMainMissionProgress();
		}
		SetActiveMission(next);
	}
	public void SetActiveMission(int id) {
		if(StatePlayer.Analytics!=null){
			StatePlayer.Analytics.LogProgressStory();
		}
		// Demo and trial builds swap in their own closing field mission once the id passes the
		// build's limit. Like a field mission, a closing mission counts as a single step.
		ActiveMission=id;
		MaxProgress=1;
		if(PlayerData.GameMode==GameVersionMode.Demo && id > PlayerData.GameVersion.DemoMainMission){
			FieldMission m= PlayerData.GetDemoMission().gameObject.GetComponent<FieldMission>();
			MissionType=MainMissionType.DemoMission;
			CurrentMission=m;
			Data=m.Data;
		}else if(PlayerData.GameMode==GameVersionMode.Trial && id > PlayerData.GameVersion.TrialMainMission){
			FieldMission m= PlayerData.GetTrialMission().gameObject.GetComponent<FieldMission>();
			MissionType=MainMissionType.TrialMission;
			CurrentMission=m;
			Data=m.Data;
		}else if(id>=Missions.Count && PlayerData.GameMode==GameVersionMode.Full){
			FieldMission m= PlayerData.GetLastMission().gameObject.GetComponent<FieldMission>();
			MissionType=MainMissionType.LastMission;
			CurrentMission=m;
			Data=m.Data;
		}else{
			// A collective mission takes its step count and rewards from its own component, with
			// FunderID -1 meaning no funder; a field mission keeps one step and reuses its own
			// data.
			CurrentMission=Missions[ActiveMission];
			CollectiveMission m= CurrentMission.GetComponent<CollectiveMission>();
			FieldMission fm= CurrentMission.GetComponent<FieldMission>();
			if(m!=null){
				MaxProgress=m.GetMaxProgress();
				if(m.GetComponent<AgencyMission>()!=null){
					MissionType=MainMissionType.AgencyMission;
				}else if(m.GetComponent<FunderMission>()!=null){
					MissionType=MainMissionType.FunderMission;
				}else if(m.GetComponent<HeatMission>()!=null){
					MissionType=MainMissionType.HeatMission;
				}else if(m.GetComponent<MoneyMission>()!=null){
					MissionType=MainMissionType.MoneyMission;
				}else if(m.GetComponent<WeekMission>()!=null){
					MissionType=MainMissionType.WeekMission;
				}
				Data=new MissionData();
				Data.FameReward=m.FameReward;
				Data.MoneyReward=m.MoneyReward;
				if(m.Funder==null){
					Data.FunderID=-1;
				}else{
					Data.FunderID=m.Funder.Data.ID;
				}
			}else if(fm!=null){
				MaxProgress=1;
				MissionType=MainMissionType.FieldMission;
				Data=fm.Data;
			}
		}
	}
	
	/// <summary>
	/// Agency, funder, heat and money missions copy a live value; a field mission jumps to full
	/// only after a succeeded main-mission battle report, and other types keep the stored value.
	/// The final Min caps the result, so 750 money against a goal of 500 stores 500.
	/// </summary>
	public void UpdateProgress() {
		switch(MissionType){
		case MainMissionType.AgencyMission:
			CurrentProgress=PlayerData.Agency.Fame;
			break;
		case MainMissionType.FunderMission:
			FunderData fd=FunderUtility.GetFunderData(CurrentMission.GetComponent<FunderMission>().AffFunder.Data.ID);
			CurrentProgress=fd.Affection;
			break;
		case MainMissionType.HeatMission:
			CurrentProgress=PlayerData.Heat;
			break;
		case MainMissionType.MoneyMission:
			CurrentProgress=PlayerData.Money;
			break;
		case MainMissionType.FieldMission:
			if(StatePlayer.IsMainMission && StatePlayer.BattleReport!=null && StatePlayer.BattleReport.IsMissionSucceed){
				CurrentProgress=MaxProgress;
			}
			break;
		}
		CurrentProgress=Mathf.Min(CurrentProgress, MaxProgress);
	}
}
