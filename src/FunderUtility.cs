/*
 * Queries and updates over PlayerData.FunderData. A funder's tier comes from checking Affection
 * against the thresholds from Ally down to Neutral and taking the first one reached; the money and
 * status lookups use this order. The refresh methods walk every unlocked funder. For each item or
 * vacation named in a tier's rewards, they unlock it if that tier's threshold is reached and lock
 * it if not.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FunderUtility {
	/// <summary>
	/// Linear search that returns the first funder with the ID, or null when none matches.
	/// </summary>
	public static FunderData GetFunderData(int funderID){
		FunderData data = null;
		foreach(FunderData d in PlayerData.FunderData){
			if(d.ID == funderID){
				data = d;
				break;
			}
		}
		return data;
	}

	/// <summary>
	/// True as soon as one funder is Unlocked; an empty list gives false.
	/// </summary>
	public static bool HasUnlockedFunder{
		get{
			bool hasUnlocked = false;
			foreach(FunderData data in PlayerData.FunderData){
				if(data.Status == FunderStatus.Unlocked){
					hasUnlocked = true;
					break;
				}
			}
			return hasUnlocked;
		}
	}

	/// <summary>
	/// Only unlocked funders add money; a locked funder adds nothing, whatever its affection.
	/// </summary>
	public static int GetTotalMoney(){
		int money = 0;
		foreach(FunderData data in PlayerData.FunderData){
			if(data.Status == FunderStatus.Unlocked){
				money += GetFunderMoney(data);
			}
		}
		return money;
	}

	/// <summary>
	/// Returns only the highest reached tier's MoneyReward, not a sum. With thresholds 0/10/25/50
	/// and affection 30, the Associate reward is paid. Below the Neutral threshold the result is 0.
	/// </summary>
	public static int GetFunderMoney(FunderData funder){
		int money = 0;
		if(funder.Affection >= funder.AllyPoint.AffectionValue){
			money += funder.AllyPoint.MoneyReward;
		} else if(funder.Affection >= funder.AssociatePoint.AffectionValue){
			money += funder.AssociatePoint.MoneyReward;
		} else if (funder.Affection >= funder.AcquaintancePoint.AffectionValue){
			money += funder.AcquaintancePoint.MoneyReward;
		} else if (funder.Affection >= funder.NeutralPoint.AffectionValue){
			money += funder.NeutralPoint.MoneyReward;
		}
		return money;
	}

	public static void RefreshFunderItem(){
		foreach(FunderData funder in PlayerData.FunderData){
			if(funder.Status == FunderStatus.Unlocked){
				refreshItem(funder);
			}
		}
	}
	
	/// <summary>
	/// Each tier is checked on its own, so tiers at or below the affection unlock their items and
	/// tiers above lock them. All four calls run in order, so an ID listed in several tiers ends
	/// with the status set by the last matching tier.
	/// </summary>
	private static void refreshItem(FunderData funder){
		if(funder.Affection >= funder.NeutralPoint.AffectionValue){
			refreshItemFromRewardList(true, funder.NeutralPoint.Rewards);
		} else{
			refreshItemFromRewardList(false, funder.NeutralPoint.Rewards);
		}
		if(funder.Affection >= funder.AcquaintancePoint.AffectionValue){
			refreshItemFromRewardList(true, funder.AcquaintancePoint.Rewards);
		} else{
			refreshItemFromRewardList(false, funder.AcquaintancePoint.Rewards);
		}
		if(funder.Affection >= funder.AssociatePoint.AffectionValue){
			refreshItemFromRewardList(true, funder.AssociatePoint.Rewards);
		} else{
			refreshItemFromRewardList(false, funder.AssociatePoint.Rewards);
		}
		if(funder.Affection >= funder.AllyPoint.AffectionValue){
			refreshItemFromRewardList(true, funder.AllyPoint.Rewards);
		} else{
			refreshItemFromRewardList(false, funder.AllyPoint.Rewards);
		}
	}
	
	private static void refreshItemFromRewardList(bool isUnlocked, List<FunderReward> rewardList){
		foreach(FunderReward reward in rewardList){
			// Only Item rewards are handled here, and only the first item with a matching ID
			// changes.
			if(reward.RewardType == FunderRewardType.Item){
				foreach(ItemData item in PlayerData.ItemData){
					if(item.ID == reward.ID){
						item.Status = isUnlocked ? ItemStatus.Unlocked : ItemStatus.Locked;
						break;
					}
				}
			}
		}
	}

	public static void RefreshFunderVacation(){
		foreach(FunderData funder in PlayerData.FunderData){
			if(funder.Status == FunderStatus.Unlocked){
				refreshVacation(funder);
			}
		}
	}
	
	private static void refreshVacation(FunderData funder){
		if(funder.Affection >= funder.NeutralPoint.AffectionValue){
			refreshVacationFromRewardList(true, funder.NeutralPoint.Rewards);
		} else{
			refreshVacationFromRewardList(false, funder.NeutralPoint.Rewards);
		}
		if(funder.Affection >= funder.AcquaintancePoint.AffectionValue){
			refreshVacationFromRewardList(true, funder.AcquaintancePoint.Rewards);
		} else{
			refreshVacationFromRewardList(false, funder.AcquaintancePoint.Rewards);
		}
		if(funder.Affection >= funder.AssociatePoint.AffectionValue){
			refreshVacationFromRewardList(true, funder.AssociatePoint.Rewards);
		} else{
			refreshVacationFromRewardList(false, funder.AssociatePoint.Rewards);
		}
		if(funder.Affection >= funder.AllyPoint.AffectionValue){
			refreshVacationFromRewardList(true, funder.AllyPoint.Rewards);
		} else{
			refreshVacationFromRewardList(false, funder.AllyPoint.Rewards);
		}
	}
	
	private static void refreshVacationFromRewardList(bool isUnlocked, List<FunderReward> rewardList){
		foreach(FunderReward reward in rewardList){
			// Only Vacation rewards are handled here, and only the first vacation with a matching
			// ID changes.
			if(reward.RewardType == FunderRewardType.Vacation){
				foreach(VacationData vacation in PlayerData.VacationData){
					if(vacation.ID == reward.ID){
						vacation.Status = isUnlocked ? VacationItemStatus.Unlocked : VacationItemStatus.Locked;
						break;
					}
				}
			}
		}
	}

	public static FunderAffectionType GetFunderAffectionStatus(FunderData funder){
		// The result starts at NEUTRAL, so affection below even the Neutral threshold still
		// reports NEUTRAL.
		FunderAffectionType status = FunderAffectionType.NEUTRAL;
		if(funder.Affection >= funder.AllyPoint.AffectionValue){
			status = FunderAffectionType.ALLY;
		} else if(funder.Affection >= funder.AssociatePoint.AffectionValue){
			status = FunderAffectionType.ASSOCIATE;
		} else if (funder.Affection >= funder.AcquaintancePoint.AffectionValue){
			status = FunderAffectionType.ACQUAINTANCE;
		} else if (funder.Affection >= funder.NeutralPoint.AffectionValue){
			status = FunderAffectionType.NEUTRAL;
		}
		return status;
	}
}
