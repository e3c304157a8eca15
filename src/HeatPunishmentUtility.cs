/*
 * Rolls and applies a heat penalty scaled by agency level. GeneratePunishment draws a random point
 * pool and derives a heat reduction from the whole pool. It then spends points on agent deaths,
 * capped by the agent count, and turns what is left into a money loss. Punish applies the result
 * to PlayerData and returns the message lines.
 */
using UnityEngine;

public class HeatPunishment {
	public int DeathPenalty, MoneyPenalty, HeatRefresh;

	public HeatPunishment(){
		this.DeathPenalty = 0;
		this.MoneyPenalty = 0;
		this.HeatRefresh = 0;
	}
}

public static class HeatPunishmentUtility {
	public static string Punish(){
		string result = string.Empty;
		HeatPunishment punishment = GeneratePunishment(PlayerData.Agency.CurrentLevel);
		Debug.Log("PUNISH>>death: " + punishment.DeathPenalty + ">>money:" + punishment.MoneyPenalty + ">>refresh:" + punishment.HeatRefresh);
		
		// Heat is clamped to 0..MaxHeat, but money is not, so the loss can leave money negative.
		PlayerData.Heat = Mathf.Clamp(PlayerData.Heat - punishment.HeatRefresh, 0, PlayerData.MaxHeat);
		PlayerData.Money -= punishment.MoneyPenalty;
		result += ("\n[Bane]We've lost a total of $" + punishment.MoneyPenalty);
		if(punishment.DeathPenalty > 0){
			result += "\n[Bane]And ";
		}
		for(int i = 0; i < punishment.DeathPenalty; i++){
			// Each removal shrinks the list, so the next index is drawn from the agents still
			// left. Deaths never exceed the starting count.
			int agentIndex = Random.Range(0, PlayerData.PlayerAgent.Count);
			if(i > 0){
				result += ", ";
			}
			result += "Agent " + PlayerData.PlayerAgent[agentIndex].FirstName;
			PlayerData.PlayerAgent.RemoveAt(agentIndex);
		}
		if(punishment.DeathPenalty == 1){
			result += " has died in all the chaos!";
		} else if (punishment.DeathPenalty > 0){
			result += " have died in all the chaos!";
		}
		return result;
	}
	
	public static HeatPunishment GeneratePunishment(int punishmentLevel){
		HeatPunishment p = new HeatPunishment();
		// Example: 10 points per level at level 3 with a factor of 1.0 gives 30 points. With 8
		// points per death, deathCap is 3. If 2 agents die, 14 points remain to become the money
		// loss. Level 0 gives an empty pool and no penalty.
		float pointPool = Random.Range(0.75f, 1.25f) * PlayerData.Settings.PunishmentPointPerLevel * punishmentLevel;
		p.HeatRefresh = (int)(Random.Range(0.8f, 1.2f) * (pointPool * PlayerData.Settings.HeatRefreshPerPoint));
		int deathCap = (int)(pointPool / PlayerData.Settings.PunishmentDeathPoint);
		deathCap = Mathf.Min(deathCap, PlayerData.PlayerAgent.Count);
		// The int Random.Range excludes its upper bound, so deathCap + 1 gives 0..deathCap deaths.
		p.DeathPenalty = Random.Range(0, deathCap + 1);
		pointPool -= p.DeathPenalty * PlayerData.Settings.PunishmentDeathPoint;
		p.MoneyPenalty = (int)(pointPool / PlayerData.Settings.PunishmentMoneyPoint);
		return p;
	}

	static HeatPunishment generateDummyPunishment(){
		HeatPunishment p = new HeatPunishment();
		p.MoneyPenalty = PlayerData.Money + 1000;
		p.DeathPenalty = 0;
		p.HeatRefresh = (int)(PlayerData.MaxHeat * .5f);
		return p;
	}
}
