/*
 * Mission whose progress target is WeekToWait; its text refreshes whenever enabled.
 */
using UnityEngine;

public class WeekMission : CollectiveMission {
	
	public int WeekToWait;
	#region init and final methods
	// Use this for initialization
	void OnEnable () {
		this.UpdateString();
	}
	#endregion
	
	public override int GetMaxProgress () {
		return this.WeekToWait;
	}
}
