/*
 * Mission whose progress target is a funder's affection threshold for the chosen tier; its text
 * refreshes whenever enabled.
 */
using UnityEngine;

public class FunderMission : CollectiveMission {
	public FunderBehaviour AffFunder;
	public FunderAffectionType Affection;
	#region init and final methods
	// Use this for initialization
	void OnEnable () {
		this.UpdateString();
	}
	#endregion


	public override int GetMaxProgress () {
		int max = 1;
		// The live data is found through the funder's ID in PlayerData. If no funder matches, the
		// goal stays 1. Threshold floats are truncated, so 12.9 becomes 12.
		FunderData data = FunderUtility.GetFunderData(AffFunder.Data.ID);
		if(data != null){
			switch(this.Affection){
			case FunderAffectionType.NEUTRAL:
				max = (int)data.NeutralPoint.AffectionValue;
				break;
			case FunderAffectionType.ACQUAINTANCE:
				max = (int)data.AcquaintancePoint.AffectionValue;
				break;
			case FunderAffectionType.ASSOCIATE:
				max = (int)data.AssociatePoint.AffectionValue;
				break;
			case FunderAffectionType.ALLY:
				max = (int)data.AllyPoint.AffectionValue;
				break;
			}
		}
		return max;
	}
}
