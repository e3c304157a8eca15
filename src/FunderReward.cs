/*
 * Serializable reward of a given type and ID; Clone copies both fields into a new instance.
 */
using UnityEngine;

[System.Serializable]
public class FunderReward {
	public FunderRewardType RewardType;
	public int ID;
	public FunderReward Clone(){
		FunderReward reward = new FunderReward();
		reward.RewardType = this.RewardType;
		reward.ID = this.ID;
		return reward;
	}
}
