/*
 * Builds and fills in randomised field missions. MissionUtility picks a mission template from the
 * list for the current game mode and drops any whose ID is already in PlayerData.MissionData. It
 * then rolls a level, agent slots, money and fame rewards, minimum stats, a background, a funder
 * and name tags into a MissionData. FieldMission keeps that data with its child nodes. SetData
 * stores the data and runs UpdateString, which rewrites node and mission texts and records which
 * nodes hold gender tags. SetGenderNode relies on that record, so UpdateString must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NodeMaker;
using NodeMaker.Model;

public class FieldMission : BaseMission
{
	public MissionStatType 		StatType;
	public bool 				IsMainMission;
	public int 					MinLevel = 1;		// Minimum Level this mission is used.
	public int 					MaxLevel = 2;		// Maximum Level this mission is used.
	public int 					MaxAgentSlot;		// Agent Slot to complete this mission.
	public string 				Speech;				// Speech to play to introduce the mission.
	/// <summary>
	/// Must be set before UpdateString runs, because UpdateString reads Data.SelectedName and
	/// Data.SpecialTags without a null check.
	/// </summary>
	public MissionData 			Data;				// Mission generator data.

	public List<Sprite> 		Backgrounds;

	public List<ActNodeIII> 	Nodes;				// List of Nodes in this mission

	#region NodeIV
	/// <summary>
	/// Entry i is paired with Data.SelectedName[i], which picks which name from that swapper's
	/// NameList replaces its Tag.
	/// </summary>
	public List<StringSwapper> 				StringSwapper;
	public List<FunderBehaviour> 			Funders;
	/// <summary>
	/// Rebuilt on each UpdateString call and read only by SetGenderNode; it stays null until
	/// UpdateString has run once.
	/// </summary>
	private List<GenderNodeIII>				_gnodes;

	#endregion

	public FieldMission()
	{
	}

	public void SetData(MissionData data)
	{
		// Level is copied from the data so that BaseMission's level follows the generated mission,
		// and the texts are then rewritten with this data's names and tags.
		Data 					= data;
		Level 					= Data.Level;
		UpdateString();
	}
	
	//=== For Generating Mission based on Xml ===
	public virtual void GenerateMissionNodes()
	{
		// Appends every direct child that carries an ActNodeIII. Nodes must already exist, and
		// calling this twice adds the same nodes again.
		for(int i=0; i<transform.childCount;i++)
		{
			ActNodeIII nodeIII = transform.GetChild(i).GetComponent<ActNodeIII>();
			if(nodeIII!=null)
			{
				Nodes.Add(nodeIII);
			}
		}

		UpdateString();
	}
	
	/// <summary>
	/// Steps run in a fixed order: tags are lower-cased, then swapper names are applied, then
	/// special tags, and last the gender-tag scan, so that scan sees the fully substituted text.
	/// </summary>
	public override void UpdateString()
	{
		base.UpdateString();



		//===
		// Setting
		BaseNodeIII[] bnodes 			= transform.GetComponentsInChildren<BaseNodeIII>(true);


		//====
		// Node/Split Node Tagging
		foreach(BaseNodeIII bn in bnodes)
		{
			// Lower-casing the bracketed tags first lets a tag written as "[City]" match the
			// lower-case tags used by StringSwapper and SpecialTag replacement below.
			if(bn is ActNodeIII)
			{
				(bn as ActNodeIII).Text = MissionUtility.GetLoweredCaseTagString((bn as ActNodeIII).Text);
			}
			else if(bn is SplitNodeIII)
			{
				(bn as SplitNodeIII).Caption = MissionUtility.GetLoweredCaseTagString((bn as SplitNodeIII).Caption);
			}
		}
	

		//===
		// Node/Split Node
		if(StringSwapper!=null && StringSwapper.Count > 0)
		{
			for(int i=0; i<StringSwapper.Count; i++)
			{
				try
				{
					StringSwapper ss = StringSwapper[i];
					// A missing SelectedName entry, or an index outside NameList, throws here or
					// in the mission-text lines below. The catch logs it and moves on to the next
					// swapper.
					int index = Data.SelectedName[i];

					foreach(BaseNodeIII bn in bnodes)
					{
						if(index >= 0 && index < ss.NameList.Count)
						{
							if(bn is ActNodeIII)
							{
								(bn as ActNodeIII).Text = (bn as ActNodeIII).Text.Replace(ss.Tag,ss.NameList[index]);
							}
							else if(bn is SplitNodeIII)
							{
								(bn as SplitNodeIII).Caption = (bn as SplitNodeIII).Caption.Replace(ss.Tag,ss.NameList[index]);								
							}
						}
					}

					// String.Replace swaps every occurrence, so a tag used several times in one
					// text gets the same name each time.
					MissionName 			= MissionName.Replace(ss.Tag,ss.NameList[index]);
					MissionBrief 			= MissionBrief.Replace(ss.Tag,ss.NameList[index]);
					MissionSummary 			= MissionSummary.Replace(ss.Tag,ss.NameList[index]);
					NewsHeadline 			= NewsHeadline.Replace(ss.Tag,ss.NameList[index]);
				}catch(System.Exception e)
				{
					Debug.LogError("Error in swapping: "+e.ToString());
				}
			}
		}



		//====
		// Node/Split Node
		if(Data.SpecialTags!=null && Data.SpecialTags.Count > 0)
		{
			// Node/Split Node
			foreach(SpecialTag tag in Data.SpecialTags)
			{
				// Each SpecialTag, such as "[country1]" with its rolled country, is replaced in
				// every node and in all four mission texts.
				foreach(BaseNodeIII bn in bnodes)
				{
					if(bn is ActNodeIII)
					{
						(bn as ActNodeIII).Text = (bn as ActNodeIII).Text.Replace(tag.Tag,tag.Destination);
					}
					else if(bn is SplitNodeIII)
					{
						(bn as SplitNodeIII).Caption = (bn as SplitNodeIII).Caption.Replace(tag.Tag,tag.Destination);
					}
				}

				MissionName 			= MissionName.Replace(tag.Tag,tag.Destination);
				MissionBrief 			= MissionBrief.Replace(tag.Tag,tag.Destination);
				MissionSummary 			= MissionSummary.Replace(tag.Tag,tag.Destination);
				NewsHeadline 			= NewsHeadline.Replace(tag.Tag,tag.Destination);				
			}
		}

		// A node is kept only if its Text or Caption contains at least one tag from
		// GenderTagList.Tags. The loop breaks on the first match, so each node is wrapped at most
		// once.
		_gnodes = new List<GenderNodeIII>();

		foreach(BaseNodeIII bnode in bnodes)
		{
			// GetComponent looks on the node's GameObject, so a BaseNodeIII that sits beside an
			// ActNodeIII or SplitNodeIII is also checked.
			ActNodeIII 		nodeIII 	= bnode.GetComponent<ActNodeIII>();
			SplitNodeIII 	splitNode 	= bnode.GetComponent<SplitNodeIII>();
			bool 			isValid 	= false;

			if(nodeIII!=null || splitNode!=null)
			{
				foreach(GenderTag gtag in GenderTagList.Tags)
				{
					if((nodeIII!=null && nodeIII.Text.IndexOf(gtag.Tag)>=0) || (splitNode!=null && splitNode.Caption.IndexOf(gtag.Tag)>=0))
					{
						isValid = true;
						break;
					}
				}
			}

			if(isValid)
			{
				_gnodes.Add(new GenderNodeIII(bnode));
			}
		}
	}

	/// <summary>
	/// Passes the agent's gender to each gender-tagged node. This does nothing before UpdateString
	/// has built _gnodes.
	/// </summary>
	public void SetGenderNode(AgentGender gender)
	{
		if(_gnodes!=null && _gnodes.Count > 0)
		{
			foreach(GenderNodeIII node in _gnodes)
			{
				node.SetState(gender);
			}
		}
	}
	
	
	#region Mission Data Getter
	public FunderData GetSelectedFunderData()
	{
		// The result stays null when FunderID is -1 (no funder) or no entry has that ID. The ID is
		// first bounded by the count of PlayerData.FunderData and then matched against each
		// entry's ID field.
		FunderData  data 	= null;

		// Get Selected funderdata
		if(Data.FunderID>=0 && Data.FunderID < PlayerData.FunderData.Count)
		{
			foreach(FunderData fd in PlayerData.FunderData)
			{
				if(fd.ID == Data.FunderID)
				{
					data = fd;
					break;
				}
			}
		}
		
		return data;
	}
	#endregion
	
	
	#region Mission from PNM
	/// <summary>
	/// Copies the texts, the stat type and the thumbnail from a Mission template, then spawns its
	/// nodes as children. The spawned nodes are not added to Nodes here; GenerateMissionNodes
	/// collects them later from the children.
	/// </summary>
	public void CreateFromData(Mission missionData)
	{
		MissionName				= missionData.Title;
		MissionBrief			= missionData.Summary;
		MissionSummary 			= missionData.Description;
		NewsHeadline			= missionData.Headline;



		// Only the four listed stat types are copied. Any other value leaves StatType as it was,
		// and that value then decides the thumbnail set below.
		switch(missionData.MissionType)
		{
			case MissionStatType.Brain:
				StatType = MissionStatType.Brain;
				break;
			case MissionStatType.Charm:
				StatType = MissionStatType.Charm;
				break;
			case MissionStatType.Stealth:
				StatType = MissionStatType.Stealth;
				break;
			case MissionStatType.Lethality:
				StatType = MissionStatType.Lethality;
				break;
			default:
				break;
		}



		// The stat type chooses the sprite list and the Thumbnail variation chooses the entry in
		// it. The result is null if the list is too short.
		Thumbnail 				= MissionUtility.GetMissionThumbs(StatType,missionData.Thumbnail);
		Nodes					= new List<ActNodeIII>();

		// Generate nodes
		spawnNodes(missionData.Nodes);
	}

	/// <summary>
	/// Each Node becomes a new GameObject with an ActNodeIII, named "_node1", "_node2" and so on in
	/// list order. Its content is filled by ConvertToActNode, and the object is then parented under
	/// this mission.
	/// </summary>
	public void spawnNodes(List<Node> oldNodes)
	{
		for(int i=0; i<oldNodes.Count;i++)
		{
			Node childNode		= oldNodes[i];
			ActNodeIII temp 	= (new GameObject("Sesepuh",typeof(ActNodeIII))).GetComponent<ActNodeIII>();
			temp.name 			= "_node"+(i+1);

			childNode.ConvertToActNode(temp);

			temp.transform.SetParent(transform);
		}
	}
	#endregion
}

#region Mission Data
[System.Serializable]
public class MissionData
{
	public string 				ID;
	public int 					Level;
	public int 					AgentSlot;
	public int 					MoneyReward;
	public int 					FameReward;
	public int 					MinStealth;
	public int 					MinBrain;
	public int 					MinCharm;
	public int 					MinLethality;
	/// <summary>
	/// -1 means no funder; otherwise this is a FunderData ID.
	/// </summary>
	public int 					FunderID;
	public int 					SelectedBG;
	/// <summary>
	/// Indices into the NameList of each FieldMission.StringSwapper, kept in the same order as the
	/// swappers.
	/// </summary>
	public List<int>			SelectedName;
	public List<SpecialTag> 	SpecialTags;

	public MissionData()
	{
		ID 						= string.Empty;
		Level 					= 1;
		AgentSlot 				= 0;
		MoneyReward 			= 0;
		FameReward 				= 0; 
		MinStealth 				= 0;
		MinBrain 				= 0;
		MinCharm 				= 0;
		MinLethality 			= 0;
		FunderID				= -1;
		SelectedBG				= 0;
		SelectedName			= new List<int>();
		SpecialTags				= new List<SpecialTag>();
	}
}
#endregion


public class MissionUtility
{
	#region Public Methods
	/// <summary>
	/// Returns a MissionData with default values (empty ID, level 1) when no unused mission is left
	/// for the current game mode.
	/// </summary>
	public static MissionData GenerateMissionData()
	{
		MissionData data 		= new MissionData();

		#region Get Which Mission List to Use
		// Get Which Mission List to Use
		List<Mission> missionList = new List<Mission>();

		// Full mode takes every mission whose MinAgency is within reach. Trial and demo modes take
		// fixed index lists into AllMissions.
		if(PlayerData.GameMode == GameVersionMode.Full)
		{
			missionList = getFullMissions();
		}
		else if(PlayerData.GameMode == GameVersionMode.Trial)
		{
			missionList = getTrialMissions();
		}
		else
		{
			missionList = getDemoMission();
		}
		#endregion

		#region Mission Shifting
		// If reading PlayerData.MissionData throws, the error is logged and the unfiltered list is
		// kept.
		try
		{
			// Mission Shifting
			List<Mission> cache 			= new List<Mission>();
			for(int i=0; i<missionList.Count;i++)
			{
				bool 				isUnique 	= true;
				// A mission counts as used when any stored MissionData has the same ID, so each
				// template appears at most once among active missions.
				foreach(MissionData md in PlayerData.MissionData)
				{
					if(missionList[i].Id == md.ID)
					{
						isUnique = false;
						break;
					}
				}

				if(isUnique)
				{
					cache.Add(missionList[i]);
				}		
			}
			missionList = cache;

		}catch(System.Exception e)
		{

			Debug.LogError(e.ToString());
		}

		Debug.Log("CC: "+missionList.Count);

		#endregion

		// The integer Random.Range excludes its upper bound, so every index from 0 to Count-1 can
		// be picked.
		if(missionList.Count > 0)
		{
			// Get Mission On List randomly
			Mission selectedMission			= missionList[Random.Range(0,missionList.Count)];
			data 							= GenerateMissionData(selectedMission);
		}

		return data;
	}

	public static MissionData GenerateMissionData(Mission mission)
	{
		// Both ends are capped by the progress-based max level. Example: maxLevel 4, MinAgency 2
		// and MaxAgency 6 give min 2 and max 4, so Random.Range(2,5) yields 2, 3 or 4.
		int maxLevel = getMissionMaxLevel();
		int max = Mathf.Min(maxLevel,mission.MaxAgency);
		int min = Mathf.Min(maxLevel,mission.MinAgency);
		int lv = Random.Range(min,max+1);


		Debug.Log("lv: "+lv+" || minlv: "+min+" || maxlv: "+mission.MaxAgency+" || maxlv: "+max);

		return GenerateMissionData(mission,lv);
	}

	public static MissionData GenerateMissionData(Mission mission, int level)
	{
		MissionData data 		= new MissionData();
		data.ID 				= mission.Id;
		data.Level 				= level;

		// Rewarding Calculation
		float rewardPoint 		= data.Level * PlayerData.Settings.MLevelToReward;

		#region AgentSlot
		// Rolls 1 up to the level's slot limit. Example: level 5 has a limit of 2, so
		// Random.Range(1,3) gives 1 or 2.
		data.AgentSlot 			= Random.Range(1, getMaxAgentSlot(data.Level)+1);

		// Calculating agenct needed
		int slotbyRewardPoint 	= (int)((rewardPoint - 2) * PlayerData.Settings.MRewardToSlot);
		data.AgentSlot 			= Mathf.Min(data.AgentSlot, slotbyRewardPoint);
		rewardPoint 			= rewardPoint - (data.AgentSlot / PlayerData.Settings.MRewardToSlot);
		#endregion

		#region Reward & Fame
		// Reward Division
		data.MoneyReward 		= (int)(Random.Range(1,(int)rewardPoint) * PlayerData.Settings.MRewardToGold);
		rewardPoint 			= rewardPoint - (data.MoneyReward / PlayerData.Settings.MRewardToGold);
		data.FameReward			= (int)(rewardPoint * PlayerData.Settings.MRewardToFame);
		#endregion
  
		#region Difficulty
		// Uses the MKII curve. With MLevelToDifficulties 10, level 3 gives (0.15*9 + 0.95*3)*10 =
		// 42.
		float difficultyPoint 	= getDifficultyPointMKII(data.Level);

		float percentageStealth 	= 0.25f; // default
		float percentageBrain 		= 0.25f; // default
		float percentageCharm 		= 0.25f; // default
		float percentageLethality 	= 0.25f; // default
	
		// The mission's main stat takes 30 to 40 percent of the difficulty and each other stat
		// takes 20 to 30 percent. The four shares are rolled separately, so their sum ranges from
		// 0.9 to 1.3.
		switch(mission.MissionType)
		{
			case MissionStatType.Stealth:
				percentageStealth 		= Random.Range(0.3f, 0.4f);
				percentageBrain 		= Random.Range(0.2f, 0.3f);
				percentageCharm 		= Random.Range(0.2f, 0.3f);
				percentageLethality 	= Random.Range(0.2f, 0.3f);
				break;
			case MissionStatType.Brain:
				percentageStealth 		= Random.Range(0.2f, 0.3f);
				percentageBrain 		= Random.Range(0.3f, 0.4f);
				percentageCharm 		= Random.Range(0.2f, 0.3f);
				percentageLethality 	= Random.Range(0.2f, 0.3f);
				break;
			case MissionStatType.Charm:
				percentageStealth 		= Random.Range(0.2f, 0.3f);
				percentageBrain 		= Random.Range(0.2f, 0.3f);
				percentageCharm 		= Random.Range(0.3f, 0.4f);
				percentageLethality 	= Random.Range(0.2f, 0.3f);
				break;
			case MissionStatType.Lethality:
				percentageStealth 		= Random.Range(0.2f, 0.3f);
				percentageBrain 		= Random.Range(0.2f, 0.3f);
				percentageCharm 		= Random.Range(0.2f, 0.3f);
				percentageLethality 	= Random.Range(0.3f, 0.4f);
				break;
			default:
				break;
		}

		// Truncated to int. Example: 42 * 0.35 = 14.7 becomes a MinStealth of 14.
		data.MinStealth 	    	= (int)(difficultyPoint * percentageStealth);
		data.MinBrain 			    = (int)(difficultyPoint * percentageBrain);
		data.MinCharm			    = (int)(difficultyPoint * percentageCharm);
		data.MinLethality	    	= (int)(difficultyPoint * percentageLethality);
		#endregion
	

		#region Choose Background
		// Stores the chosen background as an int. GetMissionBackground maps that int to a sprite.
		if(mission.Backgrounds!=null && mission.Backgrounds.Count>0)
		{
			data.SelectedBG 		= (int)mission.Backgrounds[Random.Range(0, mission.Backgrounds.Count)];
		}
		#endregion

		#region Funder
		data.FunderID			= getFunderID();
		#endregion

		#region String Swapper/Special Tags
		data.SpecialTags 		= new List<SpecialTag>();
		
		// Tag Lowering
		mission.Description        = GetLoweredCaseTagString(mission.Description);		
		mission.Title              = GetLoweredCaseTagString(mission.Title);		
		mission.Summary            = GetLoweredCaseTagString(mission.Summary);		
		mission.Headline           = GetLoweredCaseTagString(mission.Headline);		
		mission.Dialog             = GetLoweredCaseTagString(mission.Dialog);

		// Get Tag Position
		int cTag1 				= getSpecialTagIndex(mission, "[country1]");
		int cTag2 				= getSpecialTagIndex(mission, "[country2]");
		int codeNameTag			= getSpecialTagIndex(mission, "[codename]");
		int maleNameTag			= getSpecialTagIndex(mission, "[malename]");
		int femaleNameTag			= getSpecialTagIndex(mission, "[femalename]");    
		int cityTag 			= getSpecialTagIndex(mission, "[city]");
	
		// A working copy of the country names, so a picked country can be removed without changing
		// PlayerData.
		List<string> countries 	= new List<string>();
		foreach(string str in PlayerData.NameList.Countries)
		{
			countries.Add(str);
		}

		SpecialTag swapper 		= new SpecialTag();

		int randomRange			= -1;

		if(cTag1 >= 0 && countries.Count > 0)
		{
			randomRange 		= Random.Range(0,countries.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[country1]";
			swapper.Destination = countries[randomRange];
			data.SpecialTags.Add(swapper);
			// Removing the pick makes "[country2]" a different country from "[country1]" whenever
			// at least two countries exist.
			countries.RemoveAt(randomRange);
		}

		if(cTag2 >= 0 && countries.Count > 0)
		{
			randomRange 		= Random.Range(0,countries.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[country2]";
			swapper.Destination = countries[randomRange];
			data.SpecialTags.Add(swapper);
			countries.RemoveAt(randomRange);
		}

		// Code names, first names and cities are drawn without removal, because each tag is used
		// only once per mission.
		if(codeNameTag >= 0 && PlayerData.NameList.CodeNames.Count > 0)
		{
			randomRange 		= Random.Range(0,PlayerData.NameList.CodeNames.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[codename]";
			swapper.Destination = PlayerData.NameList.CodeNames[randomRange];
			data.SpecialTags.Add(swapper);
		}

		if(maleNameTag >= 0 && PlayerData.NameList.MaleFirstNames.Count > 0)
		{
			randomRange 		= Random.Range(0,PlayerData.NameList.MaleFirstNames.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[malename]";
			swapper.Destination = PlayerData.NameList.MaleFirstNames[randomRange];
			data.SpecialTags.Add(swapper);
		}

		if(femaleNameTag >= 0 && PlayerData.NameList.FemaleFirstNames.Count > 0)
		{
			randomRange 		= Random.Range(0,PlayerData.NameList.FemaleFirstNames.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[femalename]";
			swapper.Destination = PlayerData.NameList.FemaleFirstNames[randomRange];
			data.SpecialTags.Add(swapper);
		}

		if(cityTag >= 0 && PlayerData.NameList.Cities.Count > 0)
		{
			randomRange 		= Random.Range(0,PlayerData.NameList.Cities.Count);
			swapper 			= new SpecialTag();
			swapper.Tag 		= "[city]";
			swapper.Destination = PlayerData.NameList.Cities[randomRange];
			data.SpecialTags.Add(swapper);
		}
		
		#endregion


		return data;
	}
	#endregion

	#region Difficulty Calculator
	private static float getDifficultyPointMKI(int missionLevel)
	{
		float difficulty		= 0f;

		// Level 1 gives 1.0 times MLevelToDifficulties, level 2 gives 2.25 times, and level 3 gives
		// 4.92 times.
		if(missionLevel <= 2)
		{
			float a 			= missionLevel;
			float m1 			= 0.125f;
			float m2 			= 0.875f;
			float m3 			= PlayerData.Settings.MLevelToDifficulties;
			difficulty 			= ((m1 * (Mathf.Pow(a,2f))) + (m2 * a)) * m3; 
		}
		else
		{
			float a 			= missionLevel;
			float m1 			= 0.32f; 
			float m2 			= 0.68f; 
			float m3 			= PlayerData.Settings.MLevelToDifficulties;
			difficulty 			= ((m1 * (Mathf.Pow(a,2f))) + (m2 * a)) * m3; 
		}

		return difficulty; 
	}

	/// <summary>
	/// Level 1 gives 1.0, level 2 gives 2.08 and level 3 gives 4.2 times MLevelToDifficulties, so
	/// the steeper curve starts at level 3.
	/// </summary>
	private static float getDifficultyPointMKII(int missionLevel)
	{
		float difficulty		= 0f;

        if(missionLevel <= 2)
        {
			float a 			= missionLevel;
			float m1 			= 0.04f;
			float m2 			= 0.96f;
			float m3 			= PlayerData.Settings.MLevelToDifficulties;
			difficulty 			= ((m1 * (Mathf.Pow(a,2f))) + (m2 * a)) * m3; 
        }
        else
        {
			float a 			= missionLevel;
			float m1 			= 0.15f; 
			float m2 			= 0.95f; 
			float m3 			= PlayerData.Settings.MLevelToDifficulties;
			difficulty 			= ((m1 * (Mathf.Pow(a,2f))) + (m2 * a)) * m3; 

        }

		return difficulty; 
	}
	#endregion

	#region AgentSlot Calculator
	/// <summary>
	/// Levels 1 to 2 allow 1 slot, 3 to 5 allow 2, 6 to 7 allow 3, and 8 or more allow 4.
	/// </summary>
	private static int getMaxAgentSlot(int missionLevel)
	{
		int slot 				= 1;
		if(missionLevel>=8)
			slot 				= 4;
		else if(missionLevel>=6)
			slot 				= 3;
		else if(missionLevel>=3)
			slot 				= 2;
		return slot;
	}
	#endregion

	#region Special Tag Getter

	// Litle Helper for getting special tags position
	private static int getSpecialTagIndex(Mission mission, string tag)
	{
		// Searches Description, Title, Summary, Headline and Dialog in that order and returns the
		// first index found, or -1 if the tag is in none of them.
		int idx 						= -1;

		// Get Tag Position
		idx 							= mission.Description.IndexOf(tag);

		if(idx<0)
			idx 						= mission.Title.IndexOf(tag);

		if(idx<0)
			idx 						= mission.Summary.IndexOf(tag);

		if(idx<0)
			idx 						= mission.Headline.IndexOf(tag);

		if(idx<0)
			idx 						= mission.Dialog.IndexOf(tag);

		return idx;
	}
	#endregion

	#region Mission Getter
	/// <summary>
	/// Lists are searched in the order Lethality, Charm, Brain, Stealth, and the first ID match
	/// wins; the result is null if nothing matches.
	/// </summary>
	public static Mission GetMissionFromList(string id)
	{
		Mission mission 							= null;

		// Try from Lethality Mission
		mission 									= tryGetMissionFromList(id, PlayerData.MissionListII.LethalityMissions);

		// Try from Charm Mission
		if(mission == null)
			mission 								= tryGetMissionFromList(id, PlayerData.MissionListII.CharmMissions);

		// Try from Brain Mission
		if(mission == null)
			mission 								= tryGetMissionFromList(id, PlayerData.MissionListII.BrainMissions);

		// Try from Stealth Mission
		if(mission == null)
			mission 								= tryGetMissionFromList(id, PlayerData.MissionListII.StealthMissions);


		return mission;
	}

	private static Mission tryGetMissionFromList(string id, List<Mission> list)
	{
		Mission retval 								= null;

		foreach(Mission m in list)
		{
			if(m.Id == id) {
				retval 								= m;
				break;
			}
		}

		return retval;
	}
	#endregion

	#region Mission Asset Getter

	/// <summary>
	/// Any stat type other than the four listed returns null.
	/// </summary>
	public static Sprite GetMissionThumbs(MissionStatType missionType, ThumbnailVariation variation)
	{
		Sprite sprite 									= null;

		switch(missionType)
		{
			case MissionStatType.Brain:
				sprite 									= getMissionThumbFromList(PlayerData.MissionListII.BrainThumbs, variation);
				break;
			case MissionStatType.Charm:
				sprite 									= getMissionThumbFromList(PlayerData.MissionListII.CharmThumbs, variation);
				break;
			case MissionStatType.Stealth:
				sprite 									= getMissionThumbFromList(PlayerData.MissionListII.StealthThumbs, variation);
				break;
			case MissionStatType.Lethality:
				sprite 									= getMissionThumbFromList(PlayerData.MissionListII.LethalityThumbs, variation);
				break;
			default:
				break;
		}

		return sprite;
	}

	/// <summary>
	/// Variations one to four map to indices 0 to 3. A list too short for that index throws; the
	/// catch logs the exception and returns null.
	/// </summary>
	private static Sprite getMissionThumbFromList(List<Sprite> spriteList,ThumbnailVariation variation)
	{
		Sprite retval 									= null;

		try
		{
			switch(variation)
			{
				case ThumbnailVariation.one:
					retval 								= spriteList[0];
					break;
				case ThumbnailVariation.two:
					retval 								= spriteList[1];
					break;
				case ThumbnailVariation.three:
					retval 								= spriteList[2];
					break;
				case ThumbnailVariation.four:
					retval 								= spriteList[3];
					break;
				default:
					break;
			}
		}catch(System.Exception e)
		{
			Debug.LogError(string.Empty+e);
		}

		return retval;
	}
	
	/// <summary>
	/// Values not listed, including anything outside 0 to 19, return null.
	/// </summary>
	public static Sprite GetMissionBackground(int backgroundType)
	{
		Sprite retval 									= null;
		
		switch(backgroundType)
		{
			//===
			// City
			case 1:
				retval = PlayerData.MissionListII.BackgroundMission.CityDark;
				break;
			case 0:
				retval = PlayerData.MissionListII.BackgroundMission.CityMorning;
				break;
			case 2:
				retval = PlayerData.MissionListII.BackgroundMission.CityOrange;
				break;
			case 3:
				retval = PlayerData.MissionListII.BackgroundMission.CityRed;
				break;

			//===
			// Corridor
			case 7:
				retval = PlayerData.MissionListII.BackgroundMission.CorridorDark;
				break;
			case 4:
				retval = PlayerData.MissionListII.BackgroundMission.CorridorGreen;
				break;
			case 6:
				retval = PlayerData.MissionListII.BackgroundMission.CorridorRed;
				break;
			case 5:
				retval = PlayerData.MissionListII.BackgroundMission.CorridorYellow;
				break;

			//===
			// Jungle
			case 8:
				retval = PlayerData.MissionListII.BackgroundMission.JunggleMorning;				
				break;
			case 9:
				retval = PlayerData.MissionListII.BackgroundMission.JungleAfternoon;				
				break;
			case 11:
				retval = PlayerData.MissionListII.BackgroundMission.JungleNightDark;				
				break;
			case 10:
				retval = PlayerData.MissionListII.BackgroundMission.JungleNightStar;				
				break;

			//===
			// Prison
			case 13:
				retval = PlayerData.MissionListII.BackgroundMission.HighClassPrison;				
				break;

			//===
			// House
			case 16:
				retval = PlayerData.MissionListII.BackgroundMission.HouseInterior1;				
				break;
			case 17:
				retval = PlayerData.MissionListII.BackgroundMission.HouseInterior2;				
				break;
			case 18:
				retval = PlayerData.MissionListII.BackgroundMission.HouseOutdoor1;				
				break;
			case 19:
				retval = PlayerData.MissionListII.BackgroundMission.HouseOutdoor2;				
				break;

			//===
			// Lab
			case 14:
				retval = PlayerData.MissionListII.BackgroundMission.LabBuilding;				
				break;
			case 15:
				retval = PlayerData.MissionListII.BackgroundMission.LabRobotic;				
				break;

			case 12:
				retval = PlayerData.MissionListII.BackgroundMission.LowClassPrison;				
				break;

			default:
				break;
		}
		
		return retval;
	}
	#endregion

	#region Random Depenent
	/// <summary>
	/// Maps main-mission progress to the highest level a generated mission may have. Example:
	/// ActiveMission 6 passes the "&gt; 5" test and gives 5. A value of 1 or less gives 1.
	/// </summary>
	private static int getMissionMaxLevel()
	{
		int maxLevel 									= 1;

		if(PlayerData.MainMissionManager.ActiveMission > 12)
		{
			maxLevel 									= 9;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 10)
		{
			maxLevel 									= 8;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 7)
		{
			maxLevel 									= 7;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 6)
		{
			maxLevel 									= 6;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 5)
		{
			maxLevel 									= 5;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 4)
		{
			maxLevel 									= 4;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 3)
		{
			maxLevel 									= 3;
		}
		else if(PlayerData.MainMissionManager.ActiveMission > 1)
		{
			maxLevel 									= 2;
		}
		else
		{
			maxLevel 									= 1;
		}

		return maxLevel;
	}

	/// <summary>
	/// Returns -1 when the roll fails or no funder is unlocked; otherwise it returns a random
	/// unlocked funder's ID.
	/// </summary>
	private static int getFunderID()
	{
		int funderId 									= -1;

		// 60% chance that the mission gets a funder
		if(Random.Range(0,10) < 6)
		{
			// Get all Available fundes
			List<int> availableFunders 					= getAvailableFunders();

			// If any
			if(availableFunders.Count > 0)
			{
				// Choose random one
				funderId 								= availableFunders[Random.Range(0,availableFunders.Count)];
			}
		}

		return funderId;
	}

	private static List<int> getAvailableFunders()
	{
		List<int> availableFunders 						= new List<int>();

		foreach(FunderData fd in PlayerData.FunderData)
		{
			if(fd.Status == FunderStatus.Unlocked)
			{
				availableFunders.Add(fd.ID);
			}
		}

		return availableFunders;
	}

	/// <summary>
	/// The roll passes when it is at least 100 divided by the funder count. Example: 4 funders give
	/// 25, so rolls 25 to 99 pass, 75 out of 100. A single funder gives 100, which no roll in 0 to
	/// 99 reaches.
	/// </summary>
	private static int getFunderID(Mission mission)
	{
		int funderId 									= -1;

		if(mission.Funders.Count>0)
		{
			// Base Point is 100/List count
			float basePoint 							= 100f/mission.Funders.Count;

			// Get Random Number
			if(Random.Range(0,100) >= basePoint)
			{
				// Get all Available fundes
				List<int> availableFunders 				= getAvailableFunders(mission);

				// If any
				if(availableFunders.Count > 0)
				{
					// Choose random one
					funderId 							= availableFunders[Random.Range(0,availableFunders.Count)];
				}
			}
		}

		return funderId;
	}

	/// <summary>
	/// Each FunderType in the mission adds its matching unlocked funder once, so a type listed
	/// twice doubles that funder's chance in the pick.
	/// </summary>
	private static List<int> getAvailableFunders(Mission mission)
	{
		List<int> availableFunders 						= new List<int>();

		foreach(FunderType ft in mission.Funders)
		{
			foreach(FunderData fd in PlayerData.FunderData)
			{
				if(fd.ID == (int)ft && fd.Status == FunderStatus.Unlocked)
				{
					availableFunders.Add(fd.ID);
					break;
				}
			}
		}

		return availableFunders;
	}
	#endregion

	#region Game Mode Mission Handler
	/// <summary>
	/// Collects missions from all four stat lists whose MinAgency is within the current max level.
	/// MaxAgency is not checked here, because GenerateMissionData caps the level later.
	/// </summary>
	private static List<Mission> getFullMissions()
	{		
		int maxLevel 									= getMissionMaxLevel();

		List<Mission> retval 							= new List<Mission>();

		foreach(Mission m in PlayerData.MissionListII.LethalityMissions)
		{
			if(maxLevel >= m.MinAgency)
				retval.Add(m);
		}

		foreach(Mission m in PlayerData.MissionListII.CharmMissions)
		{
			if(maxLevel >= m.MinAgency)
				retval.Add(m);
		}
		
		foreach(Mission m in PlayerData.MissionListII.BrainMissions)
		{
			if(maxLevel >= m.MinAgency)
				retval.Add(m);
		}
		
		foreach(Mission m in PlayerData.MissionListII.StealthMissions)
		{
			if(maxLevel >= m.MinAgency)
				retval.Add(m);
		}

		return retval;
	}

	/// <summary>
	/// The trial list holds indices into AllMissions. Out-of-range indices are skipped, and a
	/// repeated index adds that mission twice.
	/// </summary>
	private static List<Mission> getTrialMissions()
	{
		List<Mission> retval 							= new List<Mission>();

		// Get All Mission
		List<Mission> all 								= PlayerData.MissionListII.AllMissions;

		// Filter with trial ids
		for(int i=0; i<PlayerData.GameVersion.TrialMissionList.Count; i++)
		{
			int mid 									= PlayerData.GameVersion.TrialMissionList[i];

			if(mid >= 0 && mid < all.Count)
			{
				retval.Add(all[mid]);
			}
		}

		return retval;
	}

	private static List<Mission> getDemoMission()
	{
		List<Mission> retval 							= new List<Mission>();

		// Get All Mission
		List<Mission> all 								= PlayerData.MissionListII.AllMissions;
		
		// Filter with demo ids
		for(int i=0; i<PlayerData.GameVersion.DemoMissionList.Count; i++)
		{
			int mid 									= PlayerData.GameVersion.DemoMissionList[i];
			
			if(mid >= 0 && mid < all.Count)
			{
				retval.Add(all[mid]);
			}
		}
		
		return retval;
	}
	#endregion

	/// <summary>
	/// Lower-cases the inside of each "[...]" tag and leaves the rest of the text unchanged.
	/// Example: in "Go to [City] now", '[' is at 6 and ']' at 11, so Substring(6,5) = "[City"
	/// becomes "[city".
	/// </summary>
	public static string GetLoweredCaseTagString(string text)
	{
		string retval 									= text;

		List<int> startIndex 							= new List<int>();
		List<int> endIndex 								= new List<int>();

		// Each '[' is paired with the ']' that comes next in order. The Mathf.Min cap keeps the
		// start index at or below Length, where IndexOf returns -1 and the loop ends.
		for(int sidx = text.IndexOf("["), eidx = text.IndexOf("]"); sidx > -1 && eidx > -1;
			sidx = text.IndexOf("[", Mathf.Min((sidx+1),text.Length)), eidx = text.IndexOf("]", Mathf.Min((eidx+1),text.Length)))
		{
			startIndex.Add(sidx);
			endIndex.Add(eidx);
		}

		for(int i=0; i<startIndex.Count;i++)
		{
			// The tag text includes the '[' but not the ']'. Replace then lower-cases every copy
			// of that tag in the whole text.
			string tag 									= text.Substring(startIndex[i], (endIndex[i]-startIndex[i]));
			string loweredTag 							= tag.ToLower();
			retval 										= retval.Replace(tag,loweredTag);
		}

		return retval;
	}
}
