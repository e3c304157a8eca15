/*
 * Animates the money, fame and heat gained from the battle report, one after another, then writes
 * the report's totals into PlayerData. Each gain is the report total minus the current PlayerData
 * value. PlayerData must therefore keep its pre-mission values until applyValue, which runs once
 * per Show, at the end of the animation or on Skip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MCReward : MonoBehaviour {
	
	public bool IsPlaying = false;
	public Text MoneyAmount;
	public Text FameAmount;
	public Text HeatAmount;
	public Transform FameFill;
	public Transform HeatFill;
	
	private Animator _animator;
	private bool _isapplied = false;
	
	public float TickInterval = 0.05f;
	
	
	
	public void Show() {
		IsPlaying = true;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		_isapplied = false;
		MoneyAmount.text = "$0";
		// At the agency level cap, fame shows no gain and the label reads Max.
		if (PlayerData.Agency.CurrentLevel < PlayerData.Agency.AgencyLevelCap) {
			FameAmount.text = "";
		}
		else {
			FameAmount.text = "Max";
		}
		HeatAmount.text = "";
		updateHeatFill(PlayerData.Heat);
		updateFameFill(PlayerData.Agency.Fame);
		gameObject.SetActive(true);
		StartCoroutine("show");
	}
	
	private IEnumerator show() {
		
		IsPlaying = true;
		
		_animator.Play("reward show");
		yield return new WaitForSeconds(0.2f);
		int tval = 0;
		int tdes = (StatePlayer.BattleReport.TotalMoney - PlayerData.Money);
		int tinc = (int)StatePlayer.MainMenuManager.CanvasDialog.DialogMissionComplete.GetTicIncrValue(tdes - tval, TickInterval);
		StatePlayer.MusicManager.PlaySFX(SFXType.Text);
		// Counts only upward: when the gain is zero or negative, the loop is skipped and the label
		// keeps the text Show set.
		while (tval < tdes) {
			tval = Mathf.Min (tval + tinc, tdes);
			MoneyAmount.text = "$" + tval;
			yield return new WaitForSeconds(TickInterval);
		}
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		
		tval = 0;
		tdes = (StatePlayer.BattleReport.TotalFame - PlayerData.Agency.Fame);
		tinc = (int)StatePlayer.MainMenuManager.CanvasDialog.DialogMissionComplete.GetTicIncrValue(tdes - tval, TickInterval);
		StatePlayer.MusicManager.PlaySFX(SFXType.Text);
		while (tval < tdes) {
			tval = Mathf.Min (tval + tinc, tdes);
			FameAmount.text = "+" + tval;
			updateFameFill(PlayerData.Agency.Fame + tval);
			yield return new WaitForSeconds(TickInterval);
		}
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		// At the level cap, the +n just counted is replaced by Max.
		if (PlayerData.Agency.CurrentLevel >= PlayerData.Agency.AgencyLevelCap) {
			FameAmount.text = "Max";
		}

		StatePlayer.MusicManager.PlaySFX(SFXType.Text);
		tval = 0;
		tdes = (StatePlayer.BattleReport.TotalHeat - PlayerData.Heat);
		tinc = (int)StatePlayer.MainMenuManager.CanvasDialog.DialogMissionComplete.GetTicIncrValue(tdes - tval, TickInterval);
		while (tval < tdes) {
			tval = Mathf.Min (tval + tinc, tdes);
			HeatAmount.text = "+" + tval;
			updateHeatFill(PlayerData.Heat + tval);
			yield return new WaitForSeconds(TickInterval);
		}
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		
		applyValue();
		
		IsPlaying = false;
	}
	
	/// <summary>
	/// Scales the bar to heat over MaxHeat. The float cast keeps the division fractional, so 30 of
	/// 100 gives 0.3.
	/// </summary>
	private void updateHeatFill(int heatVal) {
		Vector3 baru = HeatFill.localScale;
		baru.x = ((float)heatVal / PlayerData.MaxHeat);
		HeatFill.localScale = baru;
	}
	
	/// <summary>
	/// Below the level cap, the bar shows progress within the current level's band. Example: lower
	/// bound 100, cap 300 and fame 200 give (200 - 100) / (300 - 100) = 0.5. At the cap the bar is
	/// full.
	/// </summary>
	private void updateFameFill(int fameVal) {
		Vector3 baru = FameFill.localScale;
		if (PlayerData.Agency.CurrentLevel < PlayerData.Agency.AgencyLevelCap) {
			baru.x = ((float)fameVal - PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel)) / 
					((float)PlayerData.Agency.GetFameCap() - PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel));
		}
		else {
			baru.x = 1;
		}
		FameFill.localScale = baru;

	}
	
	private void applyValue() {
		if (!_isapplied) {
			_isapplied = true;
			PlayerData.Money = StatePlayer.BattleReport.TotalMoney;
			PlayerData.Agency.Fame = StatePlayer.BattleReport.TotalFame;
			// The near-heat speech is set only when heat crosses NearHeatPoint in this mission:
			// below it before the write, at or above it after.
			bool nhflag = (PlayerData.Heat < PlayerData.NearHeatPoint) ? true : false;
			print("nhflag: " + nhflag + " || " + PlayerData.Heat);
			PlayerData.Heat = StatePlayer.BattleReport.TotalHeat;
			print("hh: " + PlayerData.Heat + " >> " + PlayerData.NearHeatPoint);
			if (nhflag && PlayerData.Heat >= PlayerData.NearHeatPoint) {
				StatePlayer.NearHeatSpeech = PlayerData.DialogManager.NearHeatDialog.text;
				print ("yupp");
			}
			print("heaee");
		}
	}
	
	public void Skip() {
		
		StopAllCoroutines();
		IsPlaying = false;
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		// The gains are computed before applyValue, because afterwards PlayerData equals the
		// totals and every difference would read 0.
		MoneyAmount.text = "$" + (StatePlayer.BattleReport.TotalMoney - PlayerData.Money);
		if (PlayerData.Agency.CurrentLevel < PlayerData.Agency.AgencyLevelCap) {
			FameAmount.text = "+" + (StatePlayer.BattleReport.TotalFame - PlayerData.Agency.Fame);
		}
		else {
			FameAmount.text = "Max";
		}
		HeatAmount.text = "+" + (StatePlayer.BattleReport.TotalHeat - PlayerData.Heat);
		updateFameFill(StatePlayer.BattleReport.TotalFame);
		updateHeatFill(StatePlayer.BattleReport.TotalHeat);

		applyValue();
	}
}
