/*
 * Serializable affection threshold with the money and rewards it grants. Clone copies the point
 * deeply by cloning each reward.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FunderAffectionPoint {
	public float AffectionValue;
	public int MoneyReward;
	public List<FunderReward> Rewards;
	
	/// <summary>
	/// MoneyReward keeps its default of 0, and Rewards starts as an empty list rather than null.
	/// </summary>
	public FunderAffectionPoint(){
		this.AffectionValue = 0f;
		this.Rewards = new List<FunderReward>();
	}
	
	public FunderAffectionPoint Clone(){
		FunderAffectionPoint point = new FunderAffectionPoint();
		point.AffectionValue = this.AffectionValue;
		point.MoneyReward = this.MoneyReward;
		foreach(FunderReward reward in this.Rewards){
			point.Rewards.Add(reward.Clone());
		}
		return point;
	}
}
