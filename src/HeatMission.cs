/*
 * Mission whose progress target is HeatToReach; its text refreshes whenever enabled.
 */
using UnityEngine;

public class HeatMission : CollectiveMission {
	
	public int HeatToReach;
	#region init and final methods
	// Use this for initialization
	void OnEnable () {
		this.UpdateString();
	}
	#endregion
	
	public override int GetMaxProgress () {
		return this.HeatToReach;
	}
}
