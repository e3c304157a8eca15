/*
 * Panel in the agency level-up sequence showing the funders unlocked at the current agency level.
 * Show builds one hidden card per funder reward, then showitems reveals the cards one at a time.
 * IsPlaying is true from Show until the last card has appeared, and the level-up dialog waits on
 * it before moving on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnlockedFunder : MonoBehaviour
{
    public bool IsPlaying;
    public UnlockedFunderItem TItem;
    public Transform ItemParent;
	public List<UnlockedFunderItem> Items;
	/// <summary>
	/// Seconds between cards: three cards take 0.35 + 3 × 0.5 = 1.85 seconds before IsPlaying
	/// clears.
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
        // A new list each show, in place of the cards of an earlier show; rewards whose ID has no
        // FunderData are skipped.
        foreach (UnlockedFunderItem old in Items) Destroy(old.gameObject);
        Items= new List<UnlockedFunderItem>();
        foreach (AgencyReward reward in PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].Rewards)
		{
            if (reward.RewardType == AgencyRewardType.Funder)
			{
				FunderData funderData = getFunderData(reward.ID);
				if (funderData != null)
				{
                    // Cards are cloned from the TItem template and stay hidden until showitems
                    // reaches them.
                    UnlockedFunderItem Item=Instantiate(TItem);
                    Item.SetItem(funderData);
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
        foreach (UnlockedFunderItem item in Items)
		{
			item.gameObject.SetActive(true);
			yield return new WaitForSeconds(IntervalBetweenItems);
		}

        IsPlaying = false;
	}

	/// <summary>
	/// Linear search returning the first funder with that ID, or null.
	/// </summary>
	FunderData getFunderData(int id)
	{
		FunderData funder = null;
		foreach (FunderData f in PlayerData.FunderData)
		{
			if (f.ID == id)
			{
				funder = f;
				break;
			}
		}

		return funder;
	}
}
