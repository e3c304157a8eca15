// The game's enums. Several are saved as ints (PlayerPrefs) or compared with < and >, so their
// order matters where a comment says so; keep new values at the end of those.

#region Agents
public enum AgentGender {
	Male,
	Female
}

/// <summary>
/// Saved as an int. The agent list sorts jobs by this order; the names are shown to the player
/// ("Level 3 Hitman"). Each job goes with a stat: Investigator Brain, Swindler Charm,
/// Hitman Lethality, Infiltrator Stealth.
/// </summary>
public enum AgentType {
	None,
	Investigator,
	Swindler,
	Hitman,
	Infiltrator
}

/// <summary>
/// None is "no buff" (an empty item).
/// </summary>
public enum AgentStatType {
	None,
	Brain,
	Charm,
	Lethality,
	Stealth
}

/// <summary>
/// State of an AgentBehaviour. Every living state must stay above Die, which the mission tests
/// with State > Die; None means an animation is running, Null that no agent is set.
/// </summary>
public enum AgentState {
	None,
	Null,
	Die,
	Idle,
	Walk
}

public enum AgentDetailsState {
	PlayerAgents,
	Applicants,
	SendAgent
}

public enum AgentListItemType {
	AgentList,
	SendMission
}

public enum AgentListSortingTarget {
	Name,
	Job,
	Level,
	Salary
}

/// <summary>
/// Exactly two values: the headers toggle with (value + 1) % 2.
/// </summary>
public enum SortingType {
	Ascending,
	Descending
}

public enum DBStringType {
	FromMaleDatabase,
	FromFemaleDatabase,
	FromLastName
}
#endregion

#region Missions
public enum MissionStatType {
	Brain,
	Charm,
	Lethality,
	Stealth
}

/// <summary>
/// Picks thumbnail 0..3 of the mission's stat.
/// </summary>
public enum ThumbnailVariation {
	one,
	two,
	three,
	four
}

/// <summary>
/// The int is MissionData.SelectedBG, which FieldMission.GetMissionBackground maps to its sprite;
/// the backgrounds are named only there and in the data.
/// </summary>
public enum BackgroundType {
}

/// <summary>
/// The int is a funder's FunderData.ID; funders are named only in the data.
/// </summary>
public enum FunderType {
}

public enum MissionState {
	None,
	Idle,
	Playing,
	Waiting,
	GameOver
}

public enum EndNodeTypeII {
	MissionSuccess,
	MissionFailed
}

public enum EventTypeIII {
	Idle,
	Walk,
	Enter,
	Exit,
	Die
}

/// <summary>
/// Values from 0 up are enemy kinds, the same numbers as EnemyType; negative values are agents.
/// </summary>
public enum EventTargetIII {
	RandomAgent = -1
}

/// <summary>
/// Values 0..56 are enemy kinds, indexes into EnemyList.Enemies (named only in the data); None is
/// no enemy.
/// </summary>
public enum EnemyType {
	None = -1
}

/// <summary>
/// None: an animation is running; Null: the slot is empty; Idle: the enemy stands.
/// </summary>
public enum EnemyState {
	None,
	Null,
	Idle
}

public enum FunderAffectionCondition {
	MoreThan,
	LessThan
}

/// <summary>
/// Debug scene: roll normally, always succeed or always fail.
/// </summary>
public enum SplitMode {
	Default,
	AlwaysWin,
	AlwaysLose
}

/// <summary>
/// Only MainMissionManager assigns it. NormalMission and FinaleMission are other names for
/// FieldMission, a story mission played in the field.
/// </summary>
public enum MainMissionType {
	FieldMission,
	AgencyMission,
	FunderMission,
	HeatMission,
	MoneyMission,
	WeekMission,
	DemoMission,
	TrialMission,
	LastMission,
	NormalMission = FieldMission,
	FinaleMission = FieldMission
}
#endregion

#region Funders, items, vacations and achievements
/// <summary>
/// Tiers from low to high; tiers are compared with < and >. The names are shown to the player.
/// </summary>
public enum FunderAffectionType {
	NEUTRAL,
	ACQUAINTANCE,
	ASSOCIATE,
	ALLY
}

/// <summary>
/// Saved as an int.
/// </summary>
public enum FunderStatus {
	Locked,
	Unlocked
}

public enum FunderRewardType {
	Item,
	Vacation
}

public enum FunderListSortingTarget {
	Name,
	Affection,
	Funds
}

/// <summary>
/// Saved as an int.
/// </summary>
public enum ItemStatus {
	Locked,
	Unlocked
}

/// <summary>
/// Saved as an int.
/// </summary>
public enum VacationItemStatus {
	Locked,
	Unlocked
}

public enum AgencyRewardType {
	Item,
	Funder,
	Vacation
}

/// <summary>
/// Saved as an int. Only Locked and Unlocked are assigned; the other names read "not achieved
/// yet" and are Locked.
/// </summary>
public enum AchievementStatus {
	Locked,
	Unlocked,
	NotAchieved = Locked,
	NotYetStarted = Locked,
	Unfinish = Locked,
	Unfinished = Locked,
	Incomplete = Locked
}
#endregion

#region Tutorials
/// <summary>
/// Saved as an int. None is another name for Unplayed, the default.
/// </summary>
public enum TutorialDataStatus {
	Unplayed,
	Playing,
	Played,
	None = Unplayed
}

public enum TutorialItemState {
	None,
	Waiting,
	Finished
}

public enum TutorialManagerState {
	None,
	Playing,
	RecruitAgent,
	SendAgent,
	Vacation
}

public enum TutorialWarningType {
	RecruitAgent,
	SendAgent,
	VacationHeat
}
#endregion

#region Menus and screens
/// <summary>
/// Saved as an int. The mode is only ever raised (mode > GameMode), so the order runs from the
/// least to the most content.
/// </summary>
public enum GameVersionMode {
	Demo,
	Trial,
	Full
}

public enum PlayerState {
	None,
	FrontMenu,
	MainMenu,
	InGame
}

public enum FrontMenuState {
	None,
	Front,
	Dialog,
	Credit,
	Achievement,
	Help
}

public enum DialogFrontState {
	None,
	Loading,
	NewGame,
	Exit,
	ConfirmTutorial
}

public enum CreditFrontState {
	None,
	Loading,
	Shown
}

public enum MainMenuState {
	None,
	Loading,
	Home,
	AgentList,
	AgentDetails,
	MissionMenu,
	Funds,
	Vacation,
	DialogBox,
	DialogShop,
	DialogSpeech,
	DialogInputName,
	BribeDialog,
	LvUpAgency,
	LvUpAgent,
	MissionComplete,
	Newspaper,
	GameOver
}

public enum MissionMenuState {
	Grid,
	Details
}

public enum FunderMenuState {
	None,
	Opening,
	List,
	Details
}

public enum VacationMenuState {
	VacationListMenu,
	VacationProgress,
	VacationComplete
}

public enum DialogBoxType {
	BuyConfirmation,
	InsufficientShop,
	InsufficientAgent,
	InsufficientVacation,
	HireConfirmation,
	FireConfirmation,
	NoApplicants,
	NoSelectedAgent,
	PromoteConfirmation,
	ExitGame
}

public enum DialogShopState {
	Brain,
	Charm,
	Lethality,
	Stealth
}

/// <summary>
/// Right and Next step forward; Left and Previous step back.
/// </summary>
public enum NavigationButtonType {
	Left,
	Right,
	Previous = Left,
	Next = Right
}

public enum BackgroundState {
	Blue,
	Red
}

public enum BGMType {
	SpyDemise,
	SpyJazz
}

public enum SFXType {
	Button,
	Enter,
	Fire,
	Glitch,
	Text,
	Warning
}
#endregion
