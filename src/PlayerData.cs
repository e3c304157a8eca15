/*
 * Holds the game's global state in static fields: agency name, money, heat, calendar, hired and
 * applicant agents, and lists of items, funders, vacations, tutorials and missions. The item,
 * funder and vacation lists are read from Resources assets when the class is first used. Other
 * assets are loaded only on first access and then kept in private fields. AddWeek moves the
 * calendar forward and tracks the streak of weeks with negative money, setting StatePlayer's
 * game-over speech and UpsideDown achievement progress. SetGameMode only ever raises the stored
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PlayerData {
	/*Binding Data*/
	//Agency name
	public static string	AgencyName		= "New Agency";

	//Money of the player's agency
	public static int		Money			= 500;

	//Heat value of the player's agency
	public static int		Heat			= 0;

	//The current week of the player's game
	public static int		Week			= 1;

	//The current year of the player's game
	public static int		Year			= 1;

	public static bool		EnableBGM		= true;

	public static GameVersionMode GameMode = GameVersion.DefaultMode;

	// Number of weeks in a row that ended with negative money
	public static int		GameOverCount	= 0;

	public static AgencyManager Agency = new AgencyManager();
	public static List<AgentData> PlayerAgent = new List<AgentData>();
	public static List<AgentData> ApplicantAgent = new List<AgentData>();

	/// <summary>
	/// These initializers run when the class is first touched, so ItemList, FunderList and
	/// VacationList must exist in Resources by then.
	/// </summary>
	public static List<ItemData> ItemData = getItemList();
	public static List<FunderData> FunderData = getFunderList();
	public static List<VacationData> VacationData = getVacationData();
	public static List<TutorialData> TutorialData = GetDefaultTutorialData ();
	public static List<MissionData> MissionData = new List<MissionData>();
	public static AchievementManager AchievementManager = new AchievementManager();

	/// <summary>
	/// Heat capacity grows with agency level: 100 per level at level 3 gives 300.
	/// </summary>
	public static int MaxHeat { get {return Settings.MaxHeatPerLevel * Agency.CurrentLevel;} }
	/// <summary>
	/// The cast truncates: a modifier of 0.85 with MaxHeat 300 gives 255.
	/// </summary>
	public static int NearHeatPoint { get { return (int)(StatePlayer.NearHeatModifier * MaxHeat); } }

	public static void SetGameMode(GameVersionMode mode)
	{
		// The stored mode is reloaded first so the new mode is compared with the saved value, not
		// a stale one.
		SaveGameManager.LoadGameMode ();
		// Compares the enum values, so an equal or lower mode is ignored and nothing is saved.
		if (mode > GameMode) {
			GameMode = mode;
			SaveGameManager.SaveGameMode();
			PlayerPrefs.Save();
		}
	}

	public static GameSettings Settings {
		get { 
			// Loaded on first access and cached; if the asset is missing the field stays null and
			// the load is tried again on every access.
			if (_settings == null) {
				_settings = Resources.Load<GameSettings> ("GameSettings");
			}
			return _settings;
		}
	}

	private static GameSettings _settings = null;

	public static NameList NameList {
		get {
			if (_namelist == null) {
				_namelist = Resources.Load<NameList>("NameList");
			}
			return _namelist;
		}
	}

	private static NameList _namelist = null;

	public static ColorPreset ColorPreset {
		get {
			if (_colorpreset == null) {
				_colorpreset = Resources.Load<ColorPreset>("ColorPreset");
			}
			return _colorpreset;
		}
	}

	private static ColorPreset _colorpreset = null;

	public static AgentCustomization AgentCustomization {
		get {
			if (_agentcustom == null) {
				_agentcustom = Resources.Load<AgentCustomization>("AgentCustomization");
			}
			return _agentcustom;
		}
	}

	private static AgentCustomization _agentcustom = null;

	public static MissionListII MissionListII {
		get {
			if (_missionlistII == null) {
				_missionlistII = Resources.Load<MissionListII>("MissionListII");
				// Initialize runs only on the access that fills the cache, not on later reads.
				_missionlistII.Initialize ();
			}
			return _missionlistII;
		}
	}

	private static MissionListII _missionlistII = null;

	public static DialogManager DialogManager {
		get {
			if (_dialogmanager == null) {
				_dialogmanager = Resources.Load<DialogManager>("DialogManager");
			}
			return _dialogmanager;
		}
	}

	private static DialogManager _dialogmanager = null;

	public static EnemyList EnemyList {
		get {
			if (_enemylist == null) {
				_enemylist = Resources.Load<EnemyList>("EnemyList");
			}
			return _enemylist;
		}
	}

	private static EnemyList _enemylist = null;

	public static GameVersion GameVersion {
		get {
			if (_gameversion == null) {
				_gameversion = Resources.Load<GameVersion>("GameVersion");
			}
			return _gameversion;
		}
	}

	private static GameVersion _gameversion = null;

	public static MainMissionManager MainMissionManager {
		get {
			if (_mainmissionmanager == null) {
				// Unlike the neighbouring properties, this one is built in code rather than loaded
				// from Resources.
				_mainmissionmanager = new MainMissionManager ();
			}
			return _mainmissionmanager;
		}
	}
		
	private static MainMissionManager _mainmissionmanager = null;

	public static List<CharaBehaviour> Characters {
		get {
			if (_chara == null) {
				// Only the Characters list from the CharaList asset is cached, not the asset
				// itself.
				_chara = Resources.Load<CharaList> ("Characters").Characters;
			}
			return _chara;
		}
	}

	private static List<CharaBehaviour> _chara = null;

	private static List<ItemData> getItemList() {
		ItemList item_list = Resources.Load<ItemList> ("ItemList");

		List<ItemData> itemData = item_list.GetItemData ();
		return itemData;
	}

	private static List<FunderData> getFunderList() {
		FunderList funder_list = Resources.Load<FunderList> ("FunderList");

		List<FunderData> funderData = funder_list.GetFunderData ();
		return funderData;
	}

	public static void RefreshFunderData()
	{
		// Reloads from the asset, replacing the whole list.
		FunderData = getFunderList ();
	}

	public static FieldMission GetDemoMission()
	{
		// MainMissionList is loaded again on each call, and this getter and the two below keep no
		// cache.
		MainMissionList main_mission_list = Resources.Load<MainMissionList> ("MainMissionList");
		return main_mission_list.DemoMission;
	}

	public static FieldMission GetLastMission()
	{
		MainMissionList main_mission_list = Resources.Load<MainMissionList> ("MainMissionList");
		return main_mission_list.LastMission;
	}

	public static FieldMission GetTrialMission()
	{
		MainMissionList main_mission_list = Resources.Load<MainMissionList> ("MainMissionList");
		return main_mission_list.TrialMission;
	}

	private static List<VacationData> getVacationData() {
		VacationList vacation_list = Resources.Load<VacationList> ("VacationList");

		List<VacationData> vacation_data = vacation_list.GetVacationData ();
		return vacation_data;
	}

	public static List<TutorialData> GetDefaultTutorialData () {
		List<TutorialData> tutorialData = new List<TutorialData> ();
		// Builds one Unplayed entry for each ID from 0 to TutorialManager.TotalID minus 1.
		for (int i = 0; i < TutorialManager.TotalID; i++) {
			TutorialData td = new TutorialData ();
			td.ID = i;
			td.Status = TutorialDataStatus.Unplayed;
			tutorialData.Add (td);
		}
		return tutorialData;
	}

	/// <summary>
	/// Advances the calendar by one week, rolling week 52 over to week 1 of the next year, then
	/// updates the losing streak, UpsideDown achievement progress and the week-mission counter.
	/// </summary>
	public static void AddWeek() {
		Week++;
		// Week 52 becomes week 1 of the next year.
		if (Week > 52) { //Add 1 year
			Year++;
			Week = 1;
		}
		//Check Game Over
		if (Money < 0) {
			// With a first warning at 2 and a threshold of 4, the second negative week sets the
			// first dialog and the fourth sets the last one. Weeks in between keep the previous
			// speech.
			GameOverCount++;
			if (GameOverCount == StatePlayer.FirstGameOverWarning) {
				StatePlayer.GameOverSpeech = PlayerData.DialogManager.FirstGameOverDialog.text;
			} else if (GameOverCount >= StatePlayer.GameOverThreshold) {
				StatePlayer.GameOverSpeech = PlayerData.DialogManager.LastGameOverDialog.text;
			}
			// Progress 1 records that money went negative. The check for below 1 keeps a value of
			// 2 from being lowered.
			if (PlayerData.AchievementManager.Achievements[AchID.UpsideDown].Status == AchievementStatus.Unfinished &&
				PlayerData.AchievementManager.Achievements[AchID.UpsideDown].CurrentProgress < 1) {
				PlayerData.AchievementManager.Achievements[AchID.UpsideDown].CurrentProgress = 1;
				SaveGameManager.SaveAchievement ();
			} 
		} else {
			// Any week ending with money of zero or more resets the streak.
			GameOverCount = 0;
			// Ending a week out of the red after having been negative moves UpsideDown progress to
			// 2 and shows the notification.
			if (PlayerData.AchievementManager.Achievements [AchID.UpsideDown].Status == AchievementStatus.Unfinished && 
				PlayerData.AchievementManager.Achievements[AchID.UpsideDown].CurrentProgress >= 1) {
				PlayerData.AchievementManager.Achievements[AchID.UpsideDown].CurrentProgress = 2;
				SaveGameManager.SaveAchievement ();
				StatePlayer.AchievementNotification.ShowAchievements ();
			}
		}
		if (SuddenDeath ()) {
			// Jumps the streak straight to the threshold, so the last dialog applies whatever the
			// streak was.
			GameOverCount = StatePlayer.GameOverThreshold;
			StatePlayer.GameOverSpeech = PlayerData.DialogManager.LastGameOverDialog.text;
		}
		if (MainMissionManager.MissionType == MainMissionType.WeekMission)
		{
			// For week missions, progress counts the weeks that have passed.
			MainMissionManager.CurrentProgress++;
		}
	}

	public static bool SuddenDeath() {
		bool result = false;
		// True only when there is no weekly income left after salaries, no agent is hired and
		// money is zero or less. For example, money 0 with no agents and no funders gives true.
		result = GetWeeklyMoney () <= 0 && PlayerAgent.Count <= 0 && !(Money > 0);
		return result;
	}

	public static int GetWeeklyMoney() {
		// Funder income minus agent salaries; a negative value is a weekly loss.
		return FunderUtility.GetTotalMoney () - AgentUtility.GetTotalSalaries ();
	}
}
