/*
 * Mission whose progress target is the fame needed for LevelToReach; its text refreshes whenever
 * enabled.
 */
using UnityEngine;

public class AgencyMission : CollectiveMission {
	
	public int LevelToReach = 1;

	#region init and final methods
	// Use this for initialization
	void OnEnable () {
		this.UpdateString();
	}
	#endregion
	
	public override int GetMaxProgress () {
		return PlayerData.Agency.GetFameLowerBound(this.LevelToReach);
	}
}
