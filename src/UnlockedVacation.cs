/*
 * Panel in the agency level-up sequence showing the vacations unlocked at the current agency
 * level. Show builds one hidden card per vacation reward, then showitems reveals the cards one at
 * a time. IsPlaying is true from Show until the last card has appeared, and the level-up dialog
 * waits on it before the funder panel starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnlockedVacation : MonoBehaviour
{
    /// <summary>
    /// Set before spawning so a caller checking it right after Show already sees true.
    /// </summary>
    public bool IsPlaying;
    public UnlockedVacationItem TItem;
    public Transform ItemParent;
	public List<UnlockedVacationItem> Items;
	/// <summary>
	/// Seconds between cards: four cards take 0.35 + 4 × 0.5 = 2.35 seconds before IsPlaying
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
        // Rebuilt on every show, in place of the cards of an earlier show; rewards whose ID has no
        // VacationData are skipped.
        foreach (UnlockedVacationItem old in Items) Destroy(old.gameObject);
        Items = new List<UnlockedVacationItem>();
        foreach (AgencyReward reward in PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].Rewards)
        {
            if (reward.RewardType == AgencyRewardType.Vacation)
            {
                VacationData vacationData = getVacationData(reward.ID);
                if (vacationData != null)
                {
                    UnlockedVacationItem Item = Instantiate(TItem);
                    Item.SetItem(vacationData);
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
        // With no vacation cards, IsPlaying still stays true for this 0.35 seconds.
        yield return new WaitForSeconds(0.35f);
        foreach (UnlockedVacationItem item in Items)
        {
            item.gameObject.SetActive(true);
            yield return new WaitForSeconds(IntervalBetweenItems);
        }

        IsPlaying = false;
    }

    /// <summary>
    /// Linear search returning the first vacation with that ID, or null.
    /// </summary>
    VacationData getVacationData(int id)
    {
        VacationData vacation = null;
        foreach (VacationData v in PlayerData.VacationData)
        {
            if (v.ID == id)
            {
                vacation = v;
                break;
            }
        }

        return vacation;
    }
}
