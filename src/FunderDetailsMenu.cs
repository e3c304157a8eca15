/*
 * Shows one funder at a time from its own list of Clone() results. SetData fills that list, and
 * SelectFunder draws one index into the affection bar, picture, texts, colors and reward slots.
 * NextFunder and PrevFunder wrap around the list. UpdateData copies affection from
 * PlayerData.FunderData into the list and redraws the current index. Show plays the entry clip and
 * only afterwards turns on the navigation buttons; Close turns them off again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FunderDetailsMenu:MonoBehaviour {
	public FunderAffectionBar2 AffectionBar;
	public Image FunderThumb;
	public Text FunderName,FunderDescription,AffectionName,FundsAmount;
	public List<NavigationButtonFunder> NavButtons;
	public List<FunderRewardItem> RewardItems;

	[HideInInspector]
	public List<FunderData> Funders;
	/// <summary>
	/// -1 means nothing is selected, and SelectFunder then draws nothing.
	/// </summary>
	public int SelectedOrder = -1;

	Animator _animator;

	void Awake () {
		if (_animator == null) {
			_animator = GetComponent<Animator> ();
		}
	}
	/// <summary>
	/// Hides every reward slot, since Set(null) deactivates it, and blanks the texts so stale
	/// content is not seen on the next show.
	/// </summary>
	void OnDisable () {
		FunderName.text = string.Empty;
		FunderDescription.text = string.Empty;
		AffectionName.text = string.Empty;
		FundsAmount.text = string.Empty;
		foreach (FunderRewardItem rewarditem in RewardItems) {
			rewarditem.Set (null);
		}
	}
	/// <summary>
	/// Replaces the whole list, so a SelectedOrder kept from an earlier list may point at a
	/// different funder or fall out of range.
	/// </summary>
	public void SetData (List<FunderData> funders) {
		this.Funders = new List<FunderData> ();
		foreach (FunderData funder in funders) {
			this.Funders.Add (funder.Clone ());
		}
	}
	public void UpdateData () {
		foreach (FunderData funder in Funders) {
			// Matches by ID; a funder with no match in PlayerData.FunderData keeps its previous
			// affection.
			foreach (FunderData pdata in PlayerData.FunderData) {
				if (pdata.ID == funder.ID) {
					funder.Affection = pdata.Affection;
					break;
				}
			}
		}
		SelectFunder (SelectedOrder);
	}
	public void NextFunder () {
		// The last index wraps to 0. With an empty list Count - 1 is -1, so SelectedOrder becomes
		// 0 and SelectFunder draws nothing.
		if (SelectedOrder < Funders.Count - 1) {
			SelectedOrder++;
		} else {
			SelectedOrder = 0;
		}
		SelectFunder (SelectedOrder);
	}
	public void PrevFunder () {
		// Index 0 wraps to Count - 1; with 4 funders, 0 goes to 3.
		if (SelectedOrder > 0) {
			SelectedOrder--;
		} else {
			SelectedOrder = Funders.Count - 1;
		}
		SelectFunder (SelectedOrder);
	}
	public void SelectFunder (int order) {
		SelectedOrder = order;
		// An out-of-range order is still stored but draws nothing, leaving the previous funder's
		// content on screen.
		if (SelectedOrder >= 0 && SelectedOrder < Funders.Count) {
			AffectionBar.Set (Funders [SelectedOrder]);
			FunderThumb.sprite = Funders [SelectedOrder].Picture;
			FunderName.text = string.Empty + Funders [SelectedOrder].Name;
			FunderDescription.text = string.Empty + Funders [SelectedOrder].Description;
			AffectionName.text = string.Empty + FunderUtility.GetFunderAffectionStatus (Funders [SelectedOrder]);
			// Produces text such as "$120/Week".
			FundsAmount.text = "$" + FunderUtility.GetFunderMoney (Funders [SelectedOrder]) + "/Week";
			setColor (Funders [SelectedOrder]);
			setRewardItems (Funders [SelectedOrder]);
		}
	}
	/// <summary>
	/// Clears every slot first, then fills them in tier order: neutral, acquaintance, associate,
	/// ally. Rewards beyond the number of slots are dropped, and unused slots stay hidden.
	/// </summary>
	void setRewardItems (FunderData funder) {
		foreach (FunderRewardItem rewarditem in RewardItems) {
			rewarditem.Set (null);
		}
		if (funder != null) {
			List<FunderReward> rewards = new List<FunderReward> ();
			foreach(FunderReward reward in funder.NeutralPoint.Rewards) {
				rewards.Add (reward);
			}
			foreach(FunderReward reward in funder.AcquaintancePoint.Rewards) {
				rewards.Add (reward);
			}
			foreach(FunderReward reward in funder.AssociatePoint.Rewards) {
				rewards.Add (reward);
			}
			foreach(FunderReward reward in funder.AllyPoint.Rewards) {
				rewards.Add (reward);
			}
			int temporder = 0;
			foreach(FunderReward reward in rewards) {
				if (temporder >= RewardItems.Count) {
					break;
				}
				RewardItems[temporder].Set (reward);
				temporder++;
			}
		}
	}
	public FunderData GetSelectedFunder () {
		if (SelectedOrder >= 0 && SelectedOrder < Funders.Count) {
			return Funders [SelectedOrder];
		}
		return null;
	}
	/// <summary>
	/// Uses the same threshold ladder as the bar fill, plus a hostile color below neutral, so the
	/// markers and the affection label share one color.
	/// </summary>
	void setColor (FunderData funder) {
		Color color = Color.white;
		if (funder.Affection >= funder.AllyPoint.AffectionValue) {
			color = PlayerData.ColorPreset.FunderAllyColor;
		} else if (funder.Affection >= funder.AssociatePoint.AffectionValue) {
			color = PlayerData.ColorPreset.FunderAssociateColor;
		} else if (funder.Affection >= funder.AcquaintancePoint.AffectionValue) {
			color = PlayerData.ColorPreset.FunderAcquaintanceColor;
		} else if (funder.Affection >= funder.NeutralPoint.AffectionValue) {
			color = PlayerData.ColorPreset.FunderNeutralColor;
		} else {
			color = PlayerData.ColorPreset.FunderHostileColor;
		}
		AffectionBar.PrevMarker.GetComponent<Image> ().color = color;
		AffectionBar.NextMarker.GetComponent<Image> ().color = color;
		AffectionName.color = color;
	}
	public void Show () {
		// Show can run before Awake has run on an inactive object, so the Animator is fetched here
		// as well.
		if (_animator == null) {
			_animator = GetComponent<Animator> ();
		}
		gameObject.SetActive (true);
		StartCoroutine ("show");
	}
	IEnumerator show () {
		_animator.Play ("detail show");
		// The navigation buttons stay hidden for 0.76 s after the "detail show" clip starts.
		yield return new WaitForSeconds (0.76f);
		setNavButtons (true);
	}
	public void Close () {
		// Deactivating the object stops a pending show coroutine, so the buttons are not
		// re-enabled after closing.
		gameObject.SetActive (false);
		setNavButtons (false);
	}
	void setNavButtons (bool enable) {
		foreach (NavigationButtonFunder nav in NavButtons) {
			nav.gameObject.SetActive (enable);
		}
	}
}
