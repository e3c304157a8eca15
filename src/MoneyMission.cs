/*
 * Mission whose progress target is MoneyAmount; its text refreshes whenever enabled.
 */
using UnityEngine;

public class MoneyMission : CollectiveMission {
	
	public int MoneyAmount;
	#region init and final methods
	// Use this for initialization
	void OnEnable () {
		this.UpdateString();
	}
	#endregion
	
	public override int GetMaxProgress () {
		return this.MoneyAmount;
	}
}
