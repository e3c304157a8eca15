using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// End values of a finished mission (not gains): money, fame, heat, each funder's affection and
/// each sent agent's exp. The mission-complete dialog applies them.
/// </summary>
public class BattleReport {
	public bool IsMissionSucceed;
	public int TotalMoney, TotalFame, TotalHeat;
	public List<AgentTotalExpBR> AgentTotalExp;
	public List<FunderTotalAffectionBR> FunderTotalAffection;

	public BattleReport(){
		this.IsMissionSucceed = false;
		this.AgentTotalExp = new List<AgentTotalExpBR>();
		this.FunderTotalAffection = new List<FunderTotalAffectionBR>();
	}

	/// <summary>
	/// Deep copy: the lists and their entries are new objects.
	/// </summary>
	public BattleReport Clone(){
		BattleReport report = new BattleReport();
		report.IsMissionSucceed = this.IsMissionSucceed;
		report.TotalMoney = this.TotalMoney;
		report.TotalFame = this.TotalFame;
		report.TotalHeat = this.TotalHeat;
		foreach(AgentTotalExpBR agent in this.AgentTotalExp){
			AgentTotalExpBR a = new AgentTotalExpBR(agent.Order);
			a.TotalExp = agent.TotalExp;
			report.AgentTotalExp.Add(a);
		}
		foreach(FunderTotalAffectionBR funder in this.FunderTotalAffection){
			FunderTotalAffectionBR f = new FunderTotalAffectionBR(funder.ID);
			f.TotalAffection = funder.TotalAffection;
			report.FunderTotalAffection.Add(f);
		}
		return report;
	}
}

/// <summary>
/// Order is the agent's index in PlayerData.PlayerAgent; TotalExp -1 means the agent died.
/// </summary>
public class AgentTotalExpBR {
	public int Order;
	public int TotalExp;

	public AgentTotalExpBR(int order){
		this.Order = order;
		this.TotalExp = 0;
	}
}

/// <summary>
/// ID is the funder's FunderData.ID.
/// </summary>
public class FunderTotalAffectionBR {
	public int ID;
	public int TotalAffection;

	public FunderTotalAffectionBR(int id){
		this.ID = id;
		this.TotalAffection = 0;
	}
}
