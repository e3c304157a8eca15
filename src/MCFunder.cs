/*
 * Animates the change in the mission funder's affection, then writes every reported funder's new
 * affection into PlayerData. The animation works on clones, so PlayerData.FunderData is untouched
 * until applyValue. applyValue runs once per Show, whether the animation ends or is skipped.
 * Status changes found while applying queue funder dialog lines in StatePlayer.FunderSpeeches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MCFunder : MonoBehaviour {
	
	public FunderAffectionBar FunderBar;
	public bool IsPlaying = false;
	public Text FunderName;
	public Text FunderAmount;

	private Animator _animator;
	private bool _isapplied = false;
	
	public float TickInterval = 0.05f;
	
	public void Show() {
		IsPlaying = true;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		_isapplied = false;
		// Uses the selected side mission's funder, and the bar starts from the stored affection.
		FunderData funder = PlayerData.FunderData[PlayerData.MissionData[StatePlayer.SelectedMission].FunderID].Clone();
		FunderName.text = funder.Name;
		FunderAmount.text = "0";
		FunderBar.Set(funder);
		gameObject.SetActive(true);
		StartCoroutine("show");
	}
	
	private IEnumerator show() {
		
		IsPlaying = true;

		_animator.Play("funder show");
		yield return new WaitForSeconds(0.2f);
		FunderData data = PlayerData.FunderData[PlayerData.MissionData[StatePlayer.SelectedMission].FunderID].Clone();
		FunderTotalAffectionBR aff = null;
		
		
		// Only the report entry whose ID matches this funder is animated.
		foreach (var item in StatePlayer.BattleReport.FunderTotalAffection) {
			if (item.ID == data.ID) {
				aff = item;
				break;
			}
		}
		
		
		if (aff != null) {
			int startaffection = data.Affection;
			int tval = 0;
			// The count runs from 0 to the difference, and GetTicIncrValue takes its absolute
			// value, so the step is positive either way. Example: affection 50 and total 38 give
			// tdes -12 and step 1. The text shows -1 down to -12 over 12 ticks while the bar falls
			// to 38.
			int tdes = (aff.TotalAffection - data.Affection);
			int tinc = (int)StatePlayer.MainMenuManager.CanvasDialog.DialogMissionComplete.GetTicIncrValue(tdes - tval, TickInterval);
			
			
			// With no change, neither branch runs and the amount keeps its initial "0".
			if (tdes > tval) {
				StatePlayer.MusicManager.PlaySFX(SFXType.Text);
				while (tval < tdes) {
					tval = Mathf.Min (tval + tinc, tdes);
					FunderAmount.text = "+" + tval;
					data.Affection = startaffection + tval;
					FunderBar.Set(data);
					yield return new WaitForSeconds(TickInterval);
				}
				StatePlayer.MusicManager.StopSFX(SFXType.Text);
			}
			else if (tdes < tval) {
				StatePlayer.MusicManager.PlaySFX(SFXType.Text);			
				while (tval > tdes) {
					tval = Mathf.Max (tval - tinc, tdes);
					FunderAmount.text = "" + tval;
					data.Affection = startaffection + tval;
					FunderBar.Set(data);
					yield return new WaitForSeconds(TickInterval);
				}
				StatePlayer.MusicManager.StopSFX(SFXType.Text);
			}
		}
		else {
			// With no report entry for this funder, only one frame passes before applying.
			yield return new WaitForEndOfFrame();
		}
		applyValue();
		IsPlaying = false;
	}
	
	public void Skip() {
		
		StopAllCoroutines();
		IsPlaying = false;

		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		FunderData data = PlayerData.FunderData[PlayerData.MissionData[StatePlayer.SelectedMission].FunderID].Clone();
		FunderTotalAffectionBR aff = null;
		
		
		foreach (var item in StatePlayer.BattleReport.FunderTotalAffection) {
			if (item.ID == data.ID) {
				aff = item;
				break;
			}
		}
		if (aff != null) {
			if (aff.TotalAffection >= data.Affection) {
				FunderAmount.text = "+" + (aff.TotalAffection - data.Affection);
			}
			else {
				// A loss shows with its minus sign, as the count-down does.
				FunderAmount.text = "" + (aff.TotalAffection - data.Affection);
			}
			data.Affection = aff.TotalAffection;
			FunderBar.Set(data);
		}
		applyValue();
	}
	
	
	/// <summary>
	/// Applies every funder in the report, not just this mission's. The previous status is read
	/// before the write, and statuses compare by the enum's declared order. A higher status queues
	/// an up dialog, a lower one a down dialog, and an equal one adds nothing. FunderSpeeches is
	/// replaced, not appended to, on each apply.
	/// </summary>
	private void applyValue() {
		if (!_isapplied) {
			_isapplied = true;
			StatePlayer.FunderSpeeches = new List<string>();
			foreach (var item in StatePlayer.BattleReport.FunderTotalAffection) {
				FunderData funder = FunderUtility.GetFunderData(item.ID);
				FunderAffectionType prevstatus = FunderUtility.GetFunderAffectionStatus(funder);
				foreach (var funder2 in PlayerData.FunderData) {
					if (funder2.ID == item.ID) {
						funder2.Affection = item.TotalAffection;
						FunderAffectionType newstatus = FunderUtility.GetFunderAffectionStatus(funder2);
						if (newstatus > prevstatus) {
							StatePlayer.FunderSpeeches.Add(funder2.GetRandomizedAffectionUpDialog());
							
						}
						else if (newstatus < prevstatus) {
							StatePlayer.FunderSpeeches.Add(funder2.GetRandomizedAffectionDownDialog());
						}
						break;
					}
				}
			}
		}
	}
}
