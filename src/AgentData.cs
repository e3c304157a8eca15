using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One agent, hired or applying. Agents have no ID; callers match them by GetCompleteName() and
/// Exp.
/// </summary>
[System.Serializable]
public class AgentData {
	public AgentGender Gender;
	public AgentType Job;
	public int Level;
	public string FirstName, LastName, FullName;
	public float Exp;
	public int Salary;
	public AgentStat Stat;
	public AgentCustom Custom;
	public List<ItemData> Items;

	public AgentData(){
		this.Gender = AgentGender.Male;
		this.Job = AgentType.None;
		this.Level = 1;
		this.FirstName = string.Empty;
		this.LastName = string.Empty;
		this.FullName = string.Empty;
		this.Exp = 0f;
		this.Salary = 0;
		this.Stat = new AgentStat();
		this.Custom = new AgentCustom();
		this.Items = new List<ItemData>();
	}

	/// <summary>
	/// Exp needed for the next level, which is where that level's exp starts.
	/// </summary>
	public float NextExp {
		get { return AgentUtility.GetAgentExpLowerBound(this.Level + 1); }
	}

	public string GetCompleteName(){
		return (this.FirstName + " " + this.LastName).Trim();
	}

	/// <summary>
	/// Deep copy: stats, appearance and every item are new objects.
	/// </summary>
	public AgentData Clone(){
		AgentData data = new AgentData();
		data.Gender = this.Gender;
		data.Job = this.Job;
		data.Level = this.Level;
		data.FirstName = this.FirstName;
		data.LastName = this.LastName;
		data.FullName = this.FullName;
		data.Exp = this.Exp;
		data.Salary = this.Salary;
		data.Stat = this.Stat.Clone();
		data.Custom = this.Custom.Clone();
		foreach(ItemData item in this.Items){
			data.Items.Add(item.Clone());
		}
		return data;
	}
}

/// <summary>
/// An agent's four stats, without item buffs.
/// </summary>
[System.Serializable]
public class AgentStat {
	public int Brain, Charm, Lethality, Stealth;

	public AgentStat Clone(){
		AgentStat stat = new AgentStat();
		stat.Brain = this.Brain;
		stat.Charm = this.Charm;
		stat.Lethality = this.Lethality;
		stat.Stealth = this.Stealth;
		return stat;
	}
}

/// <summary>
/// Appearance: indices into the ColorPreset colour lists and the AgentCustomization part lists of
/// the agent's gender. A woman's BeardID picks her lips, since women have lips where men have
/// beards.
/// </summary>
[System.Serializable]
public class AgentCustom {
	public int SkinColorID, HairColorID, LipsColorID;
	public int HairID, BrowID, EyesID, BeardID, DetailsID;

	public AgentCustom Clone(){
		AgentCustom custom = new AgentCustom();
		custom.SkinColorID = this.SkinColorID;
		custom.HairColorID = this.HairColorID;
		custom.LipsColorID = this.LipsColorID;
		custom.HairID = this.HairID;
		custom.BrowID = this.BrowID;
		custom.EyesID = this.EyesID;
		custom.BeardID = this.BeardID;
		custom.DetailsID = this.DetailsID;
		return custom;
	}
}
