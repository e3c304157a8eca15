/*
 * Keeps the game's state between sessions in Unity PlayerPrefs. Single values such as money, fame,
 * week and year are stored as ints or strings under fixed keys. The lists of agents, items,
 * funders, missions, vacations, tutorials and achievements are written out as XML strings. Each
 * kind of data has matching Save, Load and Delete methods: Load copies the key into PlayerData and
 * uses a default when the key is absent, and most Delete methods remove the key and then reload or
 * reset it. LoadAllData, SaveAllData and DeleteSaveGame run these in one fixed order, and
 * SaveAllData is the only method here that calls PlayerPrefs.Save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Static with no fields of its own beyond key constants, so all state lives in PlayerData and
/// PlayerPrefs and nothing is cached between calls.
/// </summary>
public static class SaveGameManager {
	/// <summary>
	/// PlayerPrefs keys for the two agent lists, shared by HasSaveGame, the agent Load/Reset/Delete
	/// methods and the serializers so they all address the same entries.
	/// </summary>
	private const string _playeragentkey = "playeragent";
	private const string _applicantagentkey = "applicantagent";

	public static bool HasSaveGame {
		// A save counts as present only when the agency name and both agent lists are stored; the
		// other keys are not checked, and their Load methods fall back to defaults when missing.
		get { return PlayerPrefs.HasKey("agencyname") && PlayerPrefs.HasKey(_playeragentkey) && PlayerPrefs.HasKey(_applicantagentkey); }
	}

	/// <summary>
	/// Order matters: items are loaded before agents because loadAgentData looks up each agent's
	/// item ids in PlayerData.ItemData, and fame is clamped only after both agency level and fame
	/// have been read.
	/// </summary>
	public static void LoadAllData() {
		LoadGameMode();
		LoadAgencyName();
		LoadAgencyLevel();
		LoadFame();
		LoadHeat();
		LoadMoney();
		LoadWeek();
		LoadYear();
		LoadFunderData();
		LoadItemData();
		LoadMissionData();
		LoadPlayerAgent();
		LoadApplicantAgent();
		LoadVacationData();
		LoadTutorialData();
		LoadGameOverCount();
		LoadActiveMainMission();
		LoadMainMissionProgress();
		LoadAchievement();
		// Caps fame for the loaded level; for example, a stored fame of 500 with a cap of 300
		// becomes 300, while a fame below the cap is kept unchanged.
		PlayerData.Agency.Fame = Mathf.Min(PlayerData.Agency.Fame, PlayerData.Agency.GetFameCap());
		// Runs last, once level and fame are both in place.
		PlayerData.Agency.UnlockLevelRewards();
	}

	/// <summary>
	/// Writes values in the same order LoadAllData reads them; the individual Save methods only set
	/// PlayerPrefs entries, and the final PlayerPrefs.Save writes them to storage.
	/// </summary>
	public static void SaveAllData() {
		SaveGameMode();
		SaveAgencyName();
		SaveAgencyLevel();
		SaveFame();
		SaveHeat();
		SaveMoney();
		SaveWeek();
		SaveYear();
		SaveFunderData();
		SaveItemData();
		SaveMissionData();
		SavePlayerAgent();
		SaveApplicantAgent();
		SaveVacationData();
		SaveTutorialData();
		SaveGameOverCount();
		SaveActiveMainMission();
		SaveMainMissionProgress();
		SaveAchievement();
		PlayerPrefs.Save();
	}

	#region AgencyName
	public static void SaveAgencyName() {
		PlayerPrefs.SetString("agencyname", PlayerData.AgencyName);
	}

	public static void LoadAgencyName() {
		// GetString returns the default name only when the key is absent, which is also how
		// DeleteAgencyName restores it.
		PlayerData.AgencyName = PlayerPrefs.GetString("agencyname", "My Agency");
	}

	public static void DeleteAgencyName() {
		PlayerPrefs.DeleteKey("agencyname");
		// Reloading after the key is removed puts the default back into PlayerData; the other
		// single-value Delete methods follow the same pattern.
		LoadAgencyName();
	}
	#endregion

	#region Money
	public static void SaveMoney() {
		PlayerPrefs.SetInt("money", PlayerData.Money);
	}

	public static void LoadMoney() {
		// A new game starts with 1000 money, because GetInt returns this default only when no
		// value is stored.
		PlayerData.Money = PlayerPrefs.GetInt("money", 1000);
	}

	public static void DeleteMoney() {
		PlayerPrefs.DeleteKey("money");
		LoadMoney();
	}
	#endregion

	#region Fame
	public static void SaveFame() {
		PlayerPrefs.SetInt("fame", PlayerData.Agency.Fame);
	}

	public static void LoadFame() {
		// Defaults to 0; LoadAllData caps the loaded value afterwards.
		PlayerData.Agency.Fame = PlayerPrefs.GetInt("fame", 0);
	}

	public static void DeleteFame() {
		PlayerPrefs.DeleteKey("fame");
		LoadFame();
	}
	#endregion

	#region Heat
	public static void SaveHeat() {
		PlayerPrefs.SetInt("heat", PlayerData.Heat);
	}

	public static void LoadHeat() {
		PlayerData.Heat = PlayerPrefs.GetInt("heat", 0);
	}

	public static void DeleteHeat() {
		PlayerPrefs.DeleteKey("heat");
		LoadHeat();
	}
	#endregion

	#region Agency
	public static void SaveAgencyLevel() {
		PlayerPrefs.SetInt("agencylevel", PlayerData.Agency.CurrentLevel);
	}

	public static void LoadAgencyLevel() {
		// Defaults to level 1; LoadAllData reads it before fame so the fame cap uses the loaded
		// level.
		PlayerData.Agency.CurrentLevel = PlayerPrefs.GetInt("agencylevel", 1);
	}

	public static void DeleteAgencyLevel() {
		PlayerPrefs.DeleteKey("agencylevel");
		LoadAgencyLevel();
	}
	#endregion

	#region Week
	public static void SaveWeek() {
		PlayerPrefs.SetInt("week", PlayerData.Week);
	}

	public static void LoadWeek() {
		// Week and year both default to 1 for a new game.
		PlayerData.Week = PlayerPrefs.GetInt("week", 1);
	}

	public static void DeleteWeek() {
		PlayerPrefs.DeleteKey("week");
		LoadWeek();
	}
	#endregion

	#region Year
	public static void SaveYear() {
		PlayerPrefs.SetInt("year", PlayerData.Year);
	}

	public static void LoadYear() {
		PlayerData.Year = PlayerPrefs.GetInt("year", 1);
	}

	public static void DeleteYear() {
		PlayerPrefs.DeleteKey("year");
		LoadYear();
	}
	#endregion

	#region GameOverCount
	public static void SaveGameOverCount() {
		PlayerPrefs.SetInt("gameovercount", PlayerData.GameOverCount);
	}
	public static void LoadGameOverCount(){
		// Defaults to 0 when nothing is stored.
		PlayerData.GameOverCount = PlayerPrefs.GetInt("gameovercount", 0);
	}
	public static void DeleteGameOverCount(){
		PlayerPrefs.DeleteKey("gameovercount");
		LoadGameOverCount();
	}
	#endregion

	#region MainMissionID
	public static void SaveActiveMainMission() {
		// Stores the active main mission id exactly as the manager reports it.
		PlayerPrefs.SetInt("activemainmission", PlayerData.MainMissionManager.ActiveMission);
		Debug.Log("+++MainMissionID saved with value: " + PlayerData.MainMissionManager.ActiveMission);
	}
	public static void LoadActiveMainMission(){
		int mainmissionID = PlayerPrefs.GetInt("activemainmission", 0);
		// Goes through SetActiveMission rather than assigning directly, passing 0 when no mission
		// was saved.
		PlayerData.MainMissionManager.SetActiveMission(mainmissionID);
		Debug.Log("+++MainMissionID laoded with value: " + PlayerData.MainMissionManager.ActiveMission);
	}
	public static void DeleteActiveMainMission(){
		PlayerPrefs.DeleteKey("activemainmission");
		LoadActiveMainMission();
	}
	#endregion

	#region MainMissionProgress
	public static void SaveMainMissionProgress() {
		PlayerPrefs.SetInt("mainmissionprogress", PlayerData.MainMissionManager.CurrentProgress);
	}
	public static void LoadMainMissionProgress(){
		// Defaults to 0 progress when nothing is stored.
		PlayerData.MainMissionManager.CurrentProgress = PlayerPrefs.GetInt("mainmissionprogress", 0);
	}
	public static void DeleteMainMissionProgress(){
		PlayerPrefs.DeleteKey("mainmissionprogress");
		LoadMainMissionProgress();
	}
	#endregion

	#region GameMode
	public static void SaveGameMode() {
		// Stored as the enum's underlying int.
		PlayerPrefs.SetInt("gamemode", (int)PlayerData.GameMode);
	}
	public static void LoadGameMode(){
		// -1 marks a missing key; only a value of 0 or above is applied, otherwise
		// PlayerData.GameMode is left as it already was.
		int gamemode = PlayerPrefs.GetInt("gamemode", -1);
		if(gamemode >= 0){
			PlayerData.GameMode = (GameVersionMode)gamemode;
		}
	}
	public static void DeleteGameMode(){
		PlayerPrefs.DeleteKey("gamemode");
		// Resets to the game version's default mode instead of reloading, because LoadGameMode
		// leaves the current mode untouched when the key is gone.
		ResetGameMode();
	}
	public static void ResetGameMode() {
		PlayerData.GameMode = PlayerData.GameVersion.DefaultMode;
	}
	#endregion

	#region PlayerAgent
	public static void SavePlayerAgent() {
		saveAgentData(PlayerData.PlayerAgent, _playeragentkey);
	}

	public static void LoadPlayerAgent() {
		// A missing key triggers ResetPlayerAgent, which saves an empty list and calls back into
		// this method; the key then exists, so that nested call loads it, and the assignment below
		// runs once more.
		if (!PlayerPrefs.HasKey(_playeragentkey)) ResetPlayerAgent();
		
		PlayerData.PlayerAgent = loadAgentData(_playeragentkey);
	}

	public static void ResetPlayerAgent() {
		// Count 0, so a fresh save gives the player no agents. resetAgentData only writes to
		// PlayerPrefs, and the following Load call is what replaces PlayerData.PlayerAgent.
		resetAgentData(PlayerData.PlayerAgent, 0, _playeragentkey);
		LoadPlayerAgent();
		Debug.Log("...player agent reset");
	}

	public static void DeletePlayerAgent() {
		PlayerPrefs.DeleteKey(_playeragentkey);
		// Removing the key first guarantees the reset writes a fresh empty list rather than
		// keeping old data.
		ResetPlayerAgent();
	}
	#endregion

	#region ApplicantAgent
	public static void SaveApplicantAgent() {
		saveAgentData(PlayerData.ApplicantAgent, _applicantagentkey);
	}

	public static void LoadApplicantAgent() {
		if (!PlayerPrefs.HasKey(_applicantagentkey)) ResetApplicantAgent();

		PlayerData.ApplicantAgent = loadAgentData(_applicantagentkey);
	}

	public static void ResetApplicantAgent() {
		// Four randomized applicants are generated and saved, then loaded into
		// PlayerData.ApplicantAgent by the call below.
		resetAgentData(PlayerData.ApplicantAgent, 4, _applicantagentkey);
		LoadApplicantAgent();
		Debug.Log("...applicant agent reset");
	}

	public static void DeleteApplicantAgent() {
		PlayerPrefs.DeleteKey(_applicantagentkey);
		ResetApplicantAgent();
	}
	#endregion

	#region AgentData (Playerr/Applicant)
	/// <summary>
	/// Builds one XML string under the given key. It has a data root with one agent element per
	/// agent, whose attributes hold identity, stats and appearance ids, followed by an itemdata
	/// child and one item element per carried item holding only that item's id. Items are stored by
	/// id so loadAgentData can rebuild them from PlayerData.ItemData. An empty list produces an
	/// empty data root.
	/// </summary>
	private static void saveAgentData(List<AgentData> agentData, string key) {
		XDocument doc = new XDocument(
			new XElement("data", from agent in agentData
				select new XElement("agent",
				new XAttribute("gender", (int)agent.Gender),
				new XAttribute("job", (int)agent.Job),
				new XAttribute("level", agent.Level),
				new XAttribute("firstname", agent.FirstName),
				new XAttribute("lastname", agent.LastName),
				new XAttribute("fullname", agent.FullName),
				new XAttribute("exp", agent.Exp),
				new XAttribute("salary", agent.Salary),
				new XAttribute("stealth", agent.Stat.Stealth),
				new XAttribute("brain", agent.Stat.Brain),
				new XAttribute("charm", agent.Stat.Charm),
				new XAttribute("lethality", agent.Stat.Lethality),
				new XAttribute("skincolorid", agent.Custom.SkinColorID),
				new XAttribute("haircolorid", agent.Custom.HairColorID),
				new XAttribute("lipscolorid", agent.Custom.LipsColorID),
				new XAttribute("hairid", agent.Custom.HairID),
				new XAttribute("browid", agent.Custom.BrowID),
				new XAttribute("eyesid", agent.Custom.EyesID),
				new XAttribute("beardid", agent.Custom.BeardID),
				new XAttribute("detailsid", agent.Custom.DetailsID),
				new XElement("itemdata", agent.Custom.DetailsID),
				from item in agent.Items
				select new XElement("item",
					new XAttribute("id", item.ID)
				)
				)));

		// Overwrites any earlier value under the key.
		PlayerPrefs.SetString(key, doc.ToString());
		Debug.Log("...agent saved");
	}

	/// <summary>
	/// Walks the stored XML with a reader and rebuilds agents one at a time. An agent start tag
	/// creates a new AgentData from its attributes, item tags append to that current agent, and the
	/// agent end tag adds it to the result. Any parse or conversion error is logged and the agents
	/// gathered so far are returned, so callers get a possibly shorter list instead of an
	/// exception. A missing key gives an empty list.
	/// </summary>
	private static List<AgentData> loadAgentData(string key){
		List<AgentData> agentData = new List<AgentData>();
		try{
			if(PlayerPrefs.HasKey(key)){
				var doc = XDocument.Parse(PlayerPrefs.GetString(key));
				using (XmlReader xmlReader = doc.CreateReader()){
					AgentData currentAgent = new AgentData();
					
					while (xmlReader.Read()){
						// Checked before the start-tag branch. Every agent written by
						// saveAgentData has child elements, so the reader reports a separate end
						// tag, and the agent is added only after its items have been read.
						if (xmlReader.Name == "agent" && xmlReader.NodeType == XmlNodeType.EndElement){
							agentData.Add(currentAgent);
						}
						if (xmlReader.Name == "agent" && xmlReader.NodeType == XmlNodeType.Element){
							// Convert.ToInt32 turns a missing attribute (null) into 0, while
							// non-numeric text throws and ends the whole load through the catch
							// below.
							AgentGender gender = (AgentGender)Convert.ToInt32(xmlReader.GetAttribute("gender"));
							AgentType job = (AgentType)Convert.ToInt32(xmlReader.GetAttribute("job"));
							int level = Convert.ToInt32(xmlReader.GetAttribute("level"));
							string firstName = xmlReader.GetAttribute("firstname");
							string lastName = xmlReader.GetAttribute("lastname");
							string fullName = xmlReader.GetAttribute("fullname");
							int exp = Convert.ToInt32(xmlReader.GetAttribute("exp"));
							int salary = Convert.ToInt32(xmlReader.GetAttribute("salary"));
							int stealth = Convert.ToInt32(xmlReader.GetAttribute("stealth"));
							int brain = Convert.ToInt32(xmlReader.GetAttribute("brain"));
							int charm = Convert.ToInt32(xmlReader.GetAttribute("charm"));
							int lethality = Convert.ToInt32(xmlReader.GetAttribute("lethality"));

							int skinid = Convert.ToInt32(xmlReader.GetAttribute("skincolorid"));
							int haircolorid = Convert.ToInt32(xmlReader.GetAttribute("haircolorid"));
							int lipscolorid = Convert.ToInt32(xmlReader.GetAttribute("lipscolorid"));
							int hairid = Convert.ToInt32(xmlReader.GetAttribute("hairid"));
							int browid = Convert.ToInt32(xmlReader.GetAttribute("browid"));
							int eyesid = Convert.ToInt32(xmlReader.GetAttribute("eyesid"));
							int beardid = Convert.ToInt32(xmlReader.GetAttribute("beardid"));
							int detailsid = Convert.ToInt32(xmlReader.GetAttribute("detailsid"));

							currentAgent = new AgentData();
							currentAgent.Gender = gender;
							currentAgent.Job = job;
							currentAgent.Level = level;
							currentAgent.FirstName = firstName;
							currentAgent.LastName = lastName;
							currentAgent.FullName = fullName;
							currentAgent.Exp = exp;
							currentAgent.Salary = salary;
							currentAgent.Stat.Stealth = stealth;
							currentAgent.Stat.Brain = brain;
							currentAgent.Stat.Charm = charm;
							currentAgent.Stat.Lethality = lethality;
							currentAgent.Custom.SkinColorID = skinid;
							currentAgent.Custom.HairColorID = haircolorid;
							currentAgent.Custom.LipsColorID = lipscolorid;
							currentAgent.Custom.HairID = hairid;
							currentAgent.Custom.BrowID = browid;
							currentAgent.Custom.EyesID = eyesid;
							currentAgent.Custom.BeardID = beardid;
							currentAgent.Custom.DetailsID = detailsid;

							// Caps experience at NextExp; for example, a stored Exp of 150 with
							// NextExp of 120 becomes 120.
							currentAgent.Exp = Mathf.Min(currentAgent.Exp, currentAgent.NextExp);
						}
						else if (xmlReader.Name == "item" && xmlReader.NodeType == XmlNodeType.Element){
							int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
							// For a non-negative id, a clone of the first PlayerData.ItemData
							// entry with that id is added, and an id with no match adds nothing. A
							// negative id adds a blank ItemData, so the slot still counts.
							if(id >= 0){
								foreach (ItemData item in PlayerData.ItemData){
									if(item.ID == id){
										currentAgent.Items.Add(item.Clone());
										break;
									}
								}
							}
							else{
								currentAgent.Items.Add(new ItemData());
							}
						}
					}
				}
				Debug.Log("...agent loaded");
			}
			else{
				Debug.Log("can't find agent data");
			}
		}
		catch(Exception error){
			Debug.LogError("load agent error: " + error.ToString());
		}
		return agentData;
	}

	/// <summary>
	/// Builds agentCount randomized agents in a new list and saves them under key. The parameter is
	/// reassigned to this new list, so the list passed in is not modified; callers load the key
	/// afterwards to pick up the result.
	/// </summary>
	private static void resetAgentData(List<AgentData> agentData, int agentCount, string key) {
		agentData = new List<AgentData>();
		for (int i = 0; i < agentCount; i++) {
			agentData.Add(AgentUtility.RandomizeAgentData());
		}
		saveAgentData(agentData, key);
	}
	#endregion

	#region Item
	/// <summary>
	/// Stores only each item's id and status; LoadItemData applies these onto existing
	/// PlayerData.ItemData entries, so every other field comes from whatever that list already
	/// holds.
	/// </summary>
	public static void SaveItemData() {
		XDocument doc = new XDocument(
			new XElement("itemdata", from item in PlayerData.ItemData
				select new XElement("item",
				new XAttribute("id", item.ID),
				new XAttribute("status", (int)item.Status)
			)));
		PlayerPrefs.SetString("itemdata", doc.ToString());
		Debug.Log("...item saved");
	}

	public static void LoadItemData() {
		try {
			// With no saved items, ResetItemData fills PlayerData.ItemData from the ItemList
			// resource and saves it, so the parse below has a string to read.
			if (!PlayerPrefs.HasKey("itemdata")) ResetItemData();

			var doc = XDocument.Parse(PlayerPrefs.GetString("itemdata"));
			using (XmlReader xmlReader = doc.CreateReader()) {
				while (xmlReader.Read()) {
					if (xmlReader.Name == "item" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						ItemStatus status = (ItemStatus)Convert.ToInt32(xmlReader.GetAttribute("status"));

						// Statuses are matched by id onto existing entries: saved ids with no
						// matching entry are ignored, and entries absent from the save keep their
						// current status.
						foreach (ItemData item in PlayerData.ItemData) {
							if (item.ID == id) {
								item.Status = status;
								break;
							}
						}
					}
				}
				Debug.Log("...item loaded");
			}
		}
		catch (Exception error) {
			Debug.LogError("load item error: " + error.ToString());
		}
	}

	public static void ResetItemData() {
		// Loads the ItemList asset from a Resources folder as the default catalogue, which
		// replaces PlayerData.ItemData wholesale.
		ItemList itemList = Resources.Load("ItemList") as ItemList;
		PlayerData.ItemData = itemList.GetItemData();
		SaveItemData();
	}

	public static void DeleteItemData() {
		PlayerPrefs.DeleteKey("itemdata");
		ResetItemData();
	}
	#endregion

	#region Funder
	public static void SaveFunderData() {
		XDocument doc = new XDocument(
			new XElement("funderdata", from funder in PlayerData.FunderData
				select new XElement("funder",
				new XAttribute("id", funder.ID),
				new XAttribute("status", (int)funder.Status),
				new XAttribute("affection", funder.Affection)
			)));
		PlayerPrefs.SetString("funderdata", doc.ToString());
		Debug.Log("...funder saved");
	}

	public static void LoadFunderData() {
		try {
			// Same recovery as items: a missing key is replaced by the FunderList defaults, which
			// are saved before parsing.
			if (!PlayerPrefs.HasKey("funderdata")) ResetFunderData();

			var doc = XDocument.Parse(PlayerPrefs.GetString("funderdata"));
			using (XmlReader xmlReader = doc.CreateReader()) {
				while (xmlReader.Read()) {
					if (xmlReader.Name == "funder" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						FunderStatus status = (FunderStatus)Convert.ToInt32(xmlReader.GetAttribute("status"));
						int affection = Convert.ToInt32(xmlReader.GetAttribute("affection"));

						// Status and affection are both restored by matching id; unmatched saved
						// funders are ignored.
						foreach (FunderData funder in PlayerData.FunderData) {
							if (funder.ID == id) {
								funder.Status = status;
								funder.Affection = affection;
								break;
							}
						}
					}
				}
				Debug.Log("...funder loaded");
			}
		}
		catch (Exception error) {
			Debug.LogError("load funder error: " + error.ToString());
		}
	}

	public static void ResetFunderData() {
		FunderList funderList = Resources.Load("FunderList") as FunderList;
		PlayerData.FunderData = funderList.GetFunderData();
		SaveFunderData();
		Debug.Log("...funder reset");
	}

	public static void DeleteFunderData() {
		PlayerPrefs.DeleteKey("funderdata");
		ResetFunderData();
	}
	#endregion

	#region Mission
	public static void SaveMissionData() {
		XDocument doc = new XDocument(
			new XElement("missiondata", from mission in PlayerData.MissionData
				select new XElement("mission",
				new XAttribute("id", mission.ID),
				new XAttribute("level", mission.Level),
				new XAttribute("slot", mission.AgentSlot),
				new XAttribute("money", mission.MoneyReward),
				new XAttribute("fame", mission.FameReward),
				new XAttribute("minstealth", mission.MinStealth),
				new XAttribute("minbrain", mission.MinBrain),
				new XAttribute("mincharm", mission.MinCharm),
				new XAttribute("minlethality", mission.MinLethality),
				new XAttribute("selectedbg", mission.SelectedBG),
				new XAttribute("selectedfunder", mission.FunderID),
				from name in mission.SelectedName
				select new XElement("name",
					new XAttribute("id", name)
				),
				from tags in mission.SpecialTags
				select new XElement("specialtag",
					new XAttribute("tag", tags.Tag),
					new XAttribute("destination", tags.Destination)
				)
			)));
		PlayerPrefs.SetString("missiondata", doc.ToString());
		Debug.Log("...mission saved");
	}

	public static void LoadMissionData() {
		try {
			// Unlike items and funders, missions are rebuilt entirely from the save: the list is
			// replaced and each mission element becomes a new MissionData.
			if (!PlayerPrefs.HasKey("missiondata")) ResetMissionData();

			var doc = XDocument.Parse(PlayerPrefs.GetString("missiondata"));
			PlayerData.MissionData = new List<MissionData>();
			using (XmlReader xmlReader = doc.CreateReader()) {
				MissionData data = new MissionData();
				while (xmlReader.Read()) {
					if (xmlReader.Name == "mission" && xmlReader.NodeType == XmlNodeType.Element) {
						string id = xmlReader.GetAttribute("id");
						int level = Convert.ToInt32(xmlReader.GetAttribute("level"));
						int slot = Convert.ToInt32(xmlReader.GetAttribute("slot"));
						int money = Convert.ToInt32(xmlReader.GetAttribute("money"));
						int fame = Convert.ToInt32(xmlReader.GetAttribute("fame"));
						int minstealth = Convert.ToInt32(xmlReader.GetAttribute("minstealth"));
						int minbrain = Convert.ToInt32(xmlReader.GetAttribute("minbrain"));
						int mincharm = Convert.ToInt32(xmlReader.GetAttribute("mincharm"));
						int minlethality = Convert.ToInt32(xmlReader.GetAttribute("minlethality"));
						int bg = Convert.ToInt32(xmlReader.GetAttribute("selectedbg"));
						int funderid = Convert.ToInt32(xmlReader.GetAttribute("selectedfunder"));

						data = new MissionData();
						data.ID = id;
						data.Level = level;
						data.AgentSlot = slot;
						data.MoneyReward = money;
						data.FameReward = fame;
						data.MinStealth = minstealth;
						data.MinBrain = minbrain;
						data.MinCharm = mincharm;
						data.MinLethality = minlethality;
						data.SelectedBG = bg;
						data.FunderID = funderid;
						PlayerData.MissionData.Add(data);
					}
					else if (xmlReader.Name == "name" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						// Names and special tags are written inside their mission element, so they
						// attach to the most recently read mission. One appearing before any
						// mission would index -1 and throw into the catch.
						PlayerData.MissionData[PlayerData.MissionData.Count - 1].SelectedName.Add(id);
					}
					else if (xmlReader.Name == "specialtag" && xmlReader.NodeType == XmlNodeType.Element) {
						string tag = xmlReader.GetAttribute("tag");
						string destination = xmlReader.GetAttribute("destination");
						SpecialTag specialtag = new SpecialTag();
						specialtag.Tag = tag;
						specialtag.Destination = destination;
						PlayerData.MissionData[PlayerData.MissionData.Count - 1].SpecialTags.Add(specialtag);
					}
				}
			}
			// Logs how many missions were rebuilt.
			Debug.Log("...mission loaded: " + PlayerData.MissionData.Count);
		}
		catch (Exception error) {
			Debug.LogError("load mission error: " + error.ToString());
		}
	}

	/// <summary>
	/// Generates three missions, taken from MissionListII's three configured entries in debug mode
	/// or generated at random otherwise. They are then saved and reloaded so PlayerData.MissionData
	/// matches exactly what comes back from the XML. Saving first means LoadMissionData finds the
	/// key and does not call back into this method.
	/// </summary>
	public static void ResetMissionData() {
		PlayerData.MissionData = new List<MissionData>();
		if (PlayerData.MissionListII.DebugMode) {
			//Debug list
			PlayerData.MissionData.Add(MissionUtility.GenerateMissionData(PlayerData.MissionListII.AllMissions[PlayerData.MissionListII.Mission1]));
			PlayerData.MissionData.Add(MissionUtility.GenerateMissionData(PlayerData.MissionListII.AllMissions[PlayerData.MissionListII.Mission2]));
			PlayerData.MissionData.Add(MissionUtility.GenerateMissionData(PlayerData.MissionListII.AllMissions[PlayerData.MissionListII.Mission3]));
		} else {
			//Actual list
			for (int n = 0; n < 3; n++) {
				PlayerData.MissionData.Add(MissionUtility.GenerateMissionData());
			}
		}
		SaveMissionData();
		LoadMissionData();
		Debug.Log("...mission reset");
	}

	public static void DeleteMissionData() {
		PlayerPrefs.DeleteKey("missiondata");
		ResetMissionData();
	}
	#endregion

	#region Vacation
	public static void SaveVacationData() {
		XDocument doc = new XDocument(
			new XElement("vacationdata", from vacation in PlayerData.VacationData
				select new XElement("vacation",
				new XAttribute("id", vacation.ID),
				new XAttribute("status", (int)vacation.Status)
			)));
		PlayerPrefs.SetString("vacationdata", doc.ToString());
		Debug.Log("...vacation saved");
	}

	public static void LoadVacationData() {
		try {
			// A missing key is replaced by the VacationList defaults, which are saved before
			// parsing.
			if (!PlayerPrefs.HasKey("vacationdata")) ResetVacationData();

			var doc = XDocument.Parse(PlayerPrefs.GetString("vacationdata"));
			using (XmlReader xmlReader = doc.CreateReader()) {
				while (xmlReader.Read()) {
					if (xmlReader.Name == "vacation" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						VacationItemStatus status = (VacationItemStatus)Convert.ToInt32(xmlReader.GetAttribute("status"));

						// Status is applied by matching id onto existing entries; unmatched saved
						// ids are ignored.
						foreach (VacationData vacation in PlayerData.VacationData) {
							if (vacation.ID == id) {
								vacation.Status = status;
								break;
							}
						}
					}
				}
				Debug.Log("...vacation loaded");
			}
		}
		catch (Exception error) {
			Debug.LogError("load vacation error: " + error.ToString());
		}
	}

	public static void ResetVacationData() {
		VacationList vacationList = Resources.Load("VacationList") as VacationList;
		PlayerData.VacationData = vacationList.GetVacationData();
		SaveVacationData();
		Debug.Log("...vacation reset");
	}

	public static void DeleteVacationData() {
		PlayerPrefs.DeleteKey("vacationdata");
		ResetVacationData();
	}
	#endregion

	#region Tutorial
	public static void SaveTutorialData() {
		XDocument doc = new XDocument(
			new XElement("tutorialdata", from tutorial in PlayerData.TutorialData
				select new XElement("tutorial",
				new XAttribute("id", tutorial.ID),
				new XAttribute("status", (int)tutorial.Status)
			)));
		PlayerPrefs.SetString("tutorialdata", doc.ToString());
		Debug.Log("...tutorial saved");
	}

	public static void LoadTutorialData() {
		try {
			// A missing key is replaced by PlayerData's default tutorial entries, which are saved
			// before parsing.
			if (!PlayerPrefs.HasKey("tutorialdata")) ResetTutorialData();

			var doc = XDocument.Parse(PlayerPrefs.GetString("tutorialdata"));
			using (XmlReader xmlReader = doc.CreateReader()) {
				while (xmlReader.Read()) {
					if (xmlReader.Name == "tutorial" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						TutorialDataStatus status = (TutorialDataStatus)Convert.ToInt32(xmlReader.GetAttribute("status"));

						// Status is applied by matching id onto existing entries; entries absent
						// from the save keep their defaults.
						foreach (TutorialData tutorial in PlayerData.TutorialData) {
							if (tutorial.ID == id) {
								tutorial.Status = status;
								break;
							}
						}
					}
				}
				Debug.Log("...tutorial loaded");
			}
		}
		catch (Exception error) {
			Debug.LogError("load tutorial error: " + error.ToString());
		}
	}

	public static void ResetTutorialData() {
		// Default tutorial entries come from PlayerData rather than from a Resources asset.
		PlayerData.TutorialData = PlayerData.GetDefaultTutorialData();
		SaveTutorialData();
		Debug.Log("...tutorial reset");
	}

	public static void DeleteTutorialData() {
		PlayerPrefs.DeleteKey("tutorialdata");
		ResetTutorialData();
	}
	#endregion

	#region Achievement
	public static void SaveAchievement() {
		XDocument doc = new XDocument(
			new XElement("achievementdata", from achievement in PlayerData.AchievementManager.Achievements
				select new XElement("achievement",
				new XAttribute("id", achievement.ID),
				new XAttribute("status", (int)achievement.Status),
				new XAttribute("progress", achievement.CurrentProgress)
			)));
		PlayerPrefs.SetString("achievementdata", doc.ToString());
		Debug.Log("...achievement saved");
	}

	public static void LoadAchievement() {
		try {
			// A missing key runs ResetAchievement, which resets the manager and saves it before
			// parsing.
			if (!PlayerPrefs.HasKey("achievementdata")) ResetAchievement();
			
			var doc = XDocument.Parse(PlayerPrefs.GetString("achievementdata"));
			using (XmlReader xmlReader = doc.CreateReader()) {
				while (xmlReader.Read()) {
					if (xmlReader.Name == "achievement" && xmlReader.NodeType == XmlNodeType.Element) {
						int id = Convert.ToInt32(xmlReader.GetAttribute("id"));
						AchievementStatus status = (AchievementStatus)Convert.ToInt32(xmlReader.GetAttribute("status"));
						int progress = Convert.ToInt32(xmlReader.GetAttribute("progress"));
						
						// The saved id is used directly as an index into Achievements; an id
						// outside the list throws, the catch logs it, and achievements after it
						// keep their current values.
						PlayerData.AchievementManager.Achievements[id].Status = status;
						PlayerData.AchievementManager.Achievements[id].CurrentProgress = progress;
					}
				}
				Debug.Log("...achievement loaded");
			}
		}
		catch (Exception error) {
			Debug.LogError("load achievement error: " + error.ToString());
		}
	}

	public static void ResetAchievement() {
		// Resets the manager's data, then saves it so the key exists for the next load.
		PlayerData.AchievementManager.ResetData();
		SaveAchievement();
		Debug.Log("...achievement reset");
	}

	public static void DeleteAchievement() {
		PlayerPrefs.DeleteKey("achievementdata");
		// Clears the manager with DeleteData and saves the result instead of reloading, so the key
		// is written again immediately.
		PlayerData.AchievementManager.DeleteData();
		SaveAchievement();
	}
	#endregion

	/// <summary>
	/// Removes each key and restores defaults, then LoadAllData reads those defaults back so
	/// PlayerData is consistent; for example, money returns to 1000 and week and year to 1.
	/// Achievements go through ResetAchievement rather than DeleteAchievement. Tutorial data is not
	/// in this sequence, so LoadAllData reads back whatever tutorial state is stored. No
	/// PlayerPrefs.Save call is made here.
	/// </summary>
	public static void DeleteSaveGame() {
		DeleteGameMode();
		DeleteAgencyName();
		DeleteAgencyLevel();
		DeleteFame();
		DeleteHeat();
		DeleteMoney();
		DeleteWeek();
		DeleteYear();
		DeleteFunderData();
		DeleteItemData();
		DeleteMissionData();
		DeletePlayerAgent();
		DeleteApplicantAgent();
		DeleteVacationData();
		DeleteGameOverCount();
		DeleteActiveMainMission();
		DeleteMainMissionProgress();
		ResetAchievement();
		LoadAllData();
        Debug.Log("+++SaveGameBusted+++");
	}
}
