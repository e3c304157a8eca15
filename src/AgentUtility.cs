using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Agent generation, promotion, salaries and the exp curve.
/// </summary>
public static class AgentUtility {
	/// <summary>
	/// The jobs an agent can be generated with, one per stat.
	/// </summary>
	private static readonly AgentType[] _jobs = { AgentType.Investigator, AgentType.Swindler, AgentType.Hitman, AgentType.Infiltrator };

	private const int _maxitemslot = 4;
	private const int _salaryperstat = 5;

	/// <summary>
	/// An applicant: level 1 up to the agency level, as the agency level-up tells the player
	/// ("You can now recruit level N agents").
	/// </summary>
	public static AgentData RandomizeAgentData(){
		return RandomizeAgentData(1, PlayerData.Agency.CurrentLevel);
	}

	public static AgentData RandomizeAgentData(int minLevel, int maxLevel){
		// Values 0..4 out of 0..9 are male, so either gender is as likely.
		AgentGender gender = Random.Range(0, 10) < 5 ? AgentGender.Male : AgentGender.Female;
		AgentType job = _jobs[Random.Range(0, _jobs.Length)];
		return RandomizeAgentData(minLevel, maxLevel, gender, job);
	}

	/// <summary>
	/// A level-1 agent is rolled and then promoted up to a level in minLevel..maxLevel (clamped to
	/// 1..AgentLevelCap), so it has the stats and item slots a promoted agent of that level has.
	/// It starts at the exp where its level begins.
	/// </summary>
	public static AgentData RandomizeAgentData(int minLevel, int maxLevel, AgentGender gender, AgentType job){
		AgentData data = new AgentData();
		data.Gender = gender;
		data.Job = job;
		randomizeName(data);
		randomizeCustom(data);

		data.Level = 1;
		growStats(data, PlayerData.Settings.AStartStat);
		addItemSlots(data);
		int level = Mathf.Clamp(Random.Range(minLevel, maxLevel + 1), 1, PlayerData.Settings.AgentLevelCap);
		while(data.Level < level){
			LevelUp(data);
		}
		data.Exp = GetAgentExpLowerBound(data.Level);

		// Better agents cost more: 5 per stat point, rounded down to tens (stats of 40 ask 200).
		int totalStat = data.Stat.Brain + data.Stat.Charm + data.Stat.Lethality + data.Stat.Stealth;
		data.Salary = totalStat * _salaryperstat / 10 * 10;
		return data;
	}

	/// <summary>
	/// Replaces the applicants with a fresh pool, generated and saved the way a new game makes
	/// them.
	/// </summary>
	public static void RefreshApplicantAgents(){
		SaveGameManager.ResetApplicantAgent();
	}

	/// <summary>
	/// Raises the level by one (up to AgentLevelCap) and the stats with it; NextExp follows the
	/// level. Exp is not changed, and the salary stays what the agent was hired for.
	/// </summary>
	public static void LevelUp(AgentData agent){
		if(agent.Level >= PlayerData.Settings.AgentLevelCap){
			return;
		}
		agent.Level++;
		growStats(agent, PlayerData.Settings.ALevelToStat);
		addItemSlots(agent);
	}

	public static int GetTotalSalaries(){
		int salaries = 0;
		foreach(AgentData agent in PlayerData.PlayerAgent){
			salaries += agent.Salary;
		}
		return salaries;
	}

	/// <summary>
	/// Total exp at which a level starts: MLevelToExp * (level-1) * level, so a level takes
	/// 2 * MLevelToExp * level more, about two missions of that level. With MLevelToExp 50, levels
	/// 1, 2, 3, 4 start at 0, 100, 300, 600. Whole numbers, as the save reads exp as an int.
	/// </summary>
	public static float GetAgentExpLowerBound(int level){
		if(level <= 1){
			return 0f;
		}
		return (int)(PlayerData.Settings.MLevelToExp * (level - 1) * level);
	}

	/// <summary>
	/// Each stat grows by 75%-125% of amount, the job's stat by twice that, within
	/// 1..AgentStatCap. With the default settings a level-9 agent's job stat is about 96.
	/// </summary>
	private static void growStats(AgentData agent, float amount){
		agent.Stat.Brain = growStat(agent.Stat.Brain, agent.Job == AgentType.Investigator, amount);
		agent.Stat.Charm = growStat(agent.Stat.Charm, agent.Job == AgentType.Swindler, amount);
		agent.Stat.Lethality = growStat(agent.Stat.Lethality, agent.Job == AgentType.Hitman, amount);
		agent.Stat.Stealth = growStat(agent.Stat.Stealth, agent.Job == AgentType.Infiltrator, amount);
	}

	private static int growStat(int stat, bool isJobStat, float amount){
		if(isJobStat){
			amount *= 2f;
		}
		int gain = (int)(amount * Random.Range(0.75f, 1.25f));
		return Mathf.Clamp(stat + gain, 1, PlayerData.Settings.AgentStatCap);
	}

	/// <summary>
	/// One empty item slot at level 1 and another every third level (2 at level 3, 3 at 6, 4 at
	/// 9), up to 4.
	/// </summary>
	private static void addItemSlots(AgentData agent){
		int slots = Mathf.Min(1 + agent.Level / 3, _maxitemslot);
		while(agent.Items.Count < slots){
			agent.Items.Add(new ItemData());
		}
	}

	/// <summary>
	/// Names are picked as DBStringRandomizer picks them: a random entry, or empty for an empty
	/// list.
	/// </summary>
	private static void randomizeName(AgentData agent){
		List<string> firstNames = agent.Gender == AgentGender.Male ? PlayerData.NameList.MaleFirstNames : PlayerData.NameList.FemaleFirstNames;
		agent.FirstName = pickName(firstNames);
		agent.LastName = pickName(PlayerData.NameList.LastNames);
		agent.FullName = agent.GetCompleteName();
	}

	private static string pickName(List<string> names){
		string name = string.Empty;
		if(names.Count > 0){
			name = names[Random.Range(0, names.Count)];
		}
		return name;
	}

	/// <summary>
	/// Every id is an index into its list; an empty list gives 0, which draws nothing.
	/// </summary>
	private static void randomizeCustom(AgentData agent){
		AgentCustomization parts = PlayerData.AgentCustomization;
		ColorPreset colors = PlayerData.ColorPreset;
		bool isMale = agent.Gender == AgentGender.Male;

		agent.Custom.SkinColorID = Random.Range(0, colors.SkinColors.Count);
		agent.Custom.HairColorID = Random.Range(0, colors.HairColors.Count);
		agent.Custom.LipsColorID = Random.Range(0, colors.LipsColors.Count);
		agent.Custom.HairID = Random.Range(0, (isMale ? parts.MaleHair : parts.FemaleHair).Count);
		agent.Custom.BrowID = Random.Range(0, (isMale ? parts.MaleBrow : parts.FemaleBrow).Count);
		agent.Custom.EyesID = Random.Range(0, (isMale ? parts.MaleEyes : parts.FemaleEyes).Count);
		agent.Custom.BeardID = Random.Range(0, (isMale ? parts.MaleBeard : parts.FemaleLips).Count);
		agent.Custom.DetailsID = Random.Range(0, (isMale ? parts.MaleDetails : parts.FemaleDetails).Count);
	}
}
