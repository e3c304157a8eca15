/*
 * Panel in the agency level-up sequence showing the items unlocked at the current agency level.
 * Show builds one hidden card per item reward, then showitems reveals the cards one at a time.
 * IsPlaying is true from Show until the last card has appeared, and the level-up dialog waits on
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnlockedItem : MonoBehaviour
{
    public bool IsPlaying;
	public UnlockedItemItem TItem;
	public Transform ItemParent;
	public List<UnlockedItemItem> Items;
	/// <summary>
	/// Seconds between cards: two cards take 0.35 + 2 × 0.5 = 1.35 seconds before IsPlaying clears.
	/// </summary>
	public float IntervalBetweenItems = 0.5f;

	public void Show()
	{
		IsPlaying = true;
		spawnItems();
		gameObject.SetActive(true);
		StartCoroutine("showitems");
	}

	void spawnItems()
	{
		// Rebuilt on every show, in place of the cards of an earlier show; rewards whose ID has no
		// ItemData are skipped.
		foreach (UnlockedItemItem old in Items) Destroy(old.gameObject);
		Items = new List<UnlockedItemItem>();
		foreach (AgencyReward reward in PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].Rewards)
		{
			if (reward.RewardType == AgencyRewardType.Item)
			{
				ItemData itemData = getItemData(reward.ID);
				if (itemData != null)
				{
					UnlockedItemItem Item = Instantiate(TItem);
					Item.SetItem(itemData);
                    Item.transform.SetParent(ItemParent);
					Item.gameObject.SetActive(false);
					Items.Add(Item);
				}
			}
		}
	}

	IEnumerator showitems()
	{
		IsPlaying = true;
		yield return new WaitForSeconds(0.35f);
		foreach (UnlockedItemItem item in Items)
		{
			item.gameObject.SetActive(true);
			yield return new WaitForSeconds(IntervalBetweenItems);
		}

		IsPlaying = false;
	}

	/// <summary>
	/// Linear search returning the first item with that ID, or null.
	/// </summary>
	ItemData getItemData(int id)
	{
		ItemData item = null;
		foreach (ItemData i in PlayerData.ItemData)
		{
			if (i.ID == id)
			{
				item = i;
				break;
			}
		}

		return item;
	}
}
