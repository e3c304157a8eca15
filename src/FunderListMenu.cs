/*
 * Shows a scrollable list of unlocked funders that can be sorted by affection, funds or name. Show
 * activates the object and plays the "show" animation. After a short wait it switches the animator
 * off, restores the scrollbar graphic and spawns one item per unlocked funder, sorted by
 * descending affection. Close cancels a pending show, destroys the items and resets the scrollbar.
 * Sorting never moves item objects: it reorders their funder data and writes it back to the items
 * in their existing order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FunderListMenu : MonoBehaviour
{
	public FunderListItem TItem;
	public FunderHeader HeaderAffection;
	public FunderHeader HeaderName;
	public FunderHeader HeaderFunds;
	public Scrollbar Scrollbar;
	public RectTransform ItemParent;
	/// <summary>
	/// spawnItems fills this list and despawnItems empties it; the sort methods read and rewrite
	/// exactly these items.
	/// </summary>
	[HideInInspector]
	public List<FunderListItem> Items;

	private Animator _animator;

	void Awake()
	{
		if(_animator == null)
		{
			_animator = GetComponent<Animator>();
		}
	}

	private void spawnItems()
	{
		Items = new List<FunderListItem>();
		foreach(FunderData data in PlayerData.FunderData)
		{
			if(data.Status == FunderStatus.Unlocked)
			{
				// Each item is a clone of the TItem template, parented under ItemParent so it
				// appears in the list.
				FunderListItem item = Instantiate(TItem);
				item.SetData(data);
				item.transform.SetParent(ItemParent);
				Items.Add(item);
			}
		}

		// Default
		SortBy(FunderListSortingTarget.Affection, SortingType.Descending);
	}

	private void despawnItems()
	{
		// Each pass removes index 0 and steps i back, so i is 0 again on the next check and the
		// loop runs until Items is empty; a thrown exception is logged and counts as a normal
		// step.
		for(int i=0;i<Items.Count;i++)
		{
			try
			{
				GameObject go = Items[0].gameObject;
				Items.RemoveAt(0);
				Destroy(go);
				i--;
			}
			catch(System.Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
	}

	public void Show()
	{
		// An inactive object has not run Awake yet, so the animator is fetched here before the
		// show coroutine needs it.
		if(_animator == null)
		{
			_animator = GetComponent<Animator>();
		}

		gameObject.SetActive(true);
		StartCoroutine("show");
	}
	private IEnumerator show()
	{
		Scrollbar.targetGraphic.enabled = false;
		_animator.enabled = true;
		_animator.Play("show");
		// Items spawn only after this wait, so the list stays empty while the show animation
		// plays.
		yield return new WaitForSeconds(0.53f);
		_animator.enabled = false;
		Scrollbar.targetGraphic.enabled = true;
		spawnItems();
	}

	public void Close()
	{
		// Stopping coroutines first cancels a show that is still waiting, so no items spawn after
		// the menu has closed.
		StopAllCoroutines();
		despawnItems();
		gameObject.SetActive(false);
		// Resets the scrollbar value and handle size to 1 for the next opening.
		Scrollbar.value = 1f;
		Scrollbar.size = 1f;
	}

	/// <summary>
	/// Shows only the chosen header's arrow and sorts by it, then rotates that arrow 180 degrees
	/// for descending or 0 for ascending.
	/// </summary>
	public void SortBy(FunderListSortingTarget sortingTarget, SortingType sortingType)
	{
		FunderHeader header = null;
		switch(sortingTarget)
		{
			case FunderListSortingTarget.Affection:
			HeaderAffection.Arrow.gameObject.SetActive(true);
			HeaderFunds.Arrow.gameObject.SetActive(false);
			HeaderName.Arrow.gameObject.SetActive(false);
			header = HeaderAffection;
			sortByAffection(sortingType);
			break;

			case FunderListSortingTarget.Funds:
			HeaderAffection.Arrow.gameObject.SetActive(false);
			HeaderFunds.Arrow.gameObject.SetActive(true);
			HeaderName.Arrow.gameObject.SetActive(false);
			header = HeaderFunds;
			sortByFunds(sortingType);
			break;

			case FunderListSortingTarget.Name:
			HeaderAffection.Arrow.gameObject.SetActive(false);
			HeaderFunds.Arrow.gameObject.SetActive(false);
			HeaderName.Arrow.gameObject.SetActive(true);
			header = HeaderName;
			sortByName(sortingType);
			break;
		}

		if(sortingType == SortingType.Descending)
		{
			header.Arrow.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		}
		else
		{
			header.Arrow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Copies the item data, then compares each slot i with every later slot j and swaps when j
	/// belongs first. Descending on 2,5,3: i=0 swaps in 5 to give 5,2,3; i=1 swaps in 3 to give
	/// 5,3,2. Equal values never swap.
	/// </summary>
	private void sortByAffection(SortingType sortingType)
	{
		List<FunderData> funderDatas = new List<FunderData>();

		foreach(FunderListItem item in Items)
		{
			funderDatas.Add(item.Data);
		}

		for(int i=0; i < funderDatas.Count - 1; i++)
		{
			for(int j=i+1; j < funderDatas.Count; j++)
			{
				if(sortingType == SortingType.Ascending)
				{
					if(funderDatas[j].Affection < funderDatas[i].Affection)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
				else if(sortingType == SortingType.Descending)
				{
					if(funderDatas[j].Affection > funderDatas[i].Affection)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
			}
		}

		// Items keep their positions and receive new data, so the on-screen order follows the
		// sorted data.
		for(int i=0; i < funderDatas.Count; i++)
		{
			Items[i].SetData(funderDatas[i]);
		}
	}

	private void sortByFunds(SortingType sortingType)
	{
		List<FunderData> funderDatas = new List<FunderData>();

		foreach(FunderListItem item in Items)
		{
			funderDatas.Add(item.Data);
		}

		for(int i=0; i < funderDatas.Count - 1; i++)
		{
			for(int j=i+1; j < funderDatas.Count; j++)
			{
				// Both amounts are recomputed for every comparison from the current slots, so they
				// reflect swaps already made.
				int money = FunderUtility.GetFunderMoney(funderDatas[i]);
				int nextMoney = FunderUtility.GetFunderMoney(funderDatas[j]);

				if(sortingType == SortingType.Ascending)
				{
					if(nextMoney < money)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
				else if(sortingType == SortingType.Descending)
				{
					if(nextMoney > money)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
			}
		}

		for(int i=0; i < funderDatas.Count; i++)
		{
			Items[i].SetData(funderDatas[i]);
		}
	}

	private void sortByName(SortingType sortingType)
	{
		List<FunderData> funderDatas = new List<FunderData>();

		foreach(FunderListItem item in Items)
		{
			funderDatas.Add(item.Data);
		}

		for(int i=0; i < funderDatas.Count - 1; i++)
		{
			for(int j=i+1; j < funderDatas.Count; j++)
			{
				string name = funderDatas[i].Name;
				string next_name = funderDatas[j].Name;
				// string.CompareTo compares by current culture; a negative result means next_name
				// sorts before name, which triggers the ascending swap.
				int result = next_name.CompareTo(name);

				if(sortingType == SortingType.Ascending)
				{
					if(result < 0)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
				else if(sortingType == SortingType.Descending)
				{
					if(result > 0)
					{
						FunderData temp = funderDatas[i];
						funderDatas[i] = funderDatas[j];
						funderDatas[j] = temp;
					}
				}
			}
		}

		for(int i=0; i < funderDatas.Count; i++)
		{
			Items[i].SetData(funderDatas[i]);
		}
	}
}
