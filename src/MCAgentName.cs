/*
 * Drives one agent row of the mission-complete dialog. SetAgent fills in the name and job icon,
 * then shows the result as DEAD, MAX, LVUP or an animated Exp count. IsPlaying stays true until
 * that display ends, and MCAgent polls it before moving to the next row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MCAgentName : MonoBehaviour {

	public bool IsPlaying = false;
	public Image JobIcon;
	public Image DeadIcon;
	public Image LvUpIcon;
	public Text StatValue;
	public Color ExpStatColor;
	public Color DeadStatColor;
	public Color LvUpStatColor;
	
	private AgentTotalExpBR _agentexp;
	
	public float TickInterval = 0.05f;
	

	public void SetAgent(AgentTotalExpBR agentExpReport) {
		_agentexp = agentExpReport;

		// Order indexes PlayerData.PlayerAgent, whose Exp still holds the pre-mission value here;
		// the count starts from it.
		AgentData agent = PlayerData.PlayerAgent[agentExpReport.Order];
		GetComponent<Text>().text = agent.GetCompleteName();
		
		SetJobIcon(agent.Job);
		gameObject.SetActive(true);
		setStatValue();
	}

	/// <summary>
	/// Job types not listed leave the previous sprite in place.
	/// </summary>
	private void SetJobIcon(AgentType job) {
		switch (job) {
		case AgentType.Hitman:
			JobIcon.sprite = PlayerData.ColorPreset.LethalitySprite;
			break;
		case AgentType.Swindler:
			JobIcon.sprite = PlayerData.ColorPreset.CharmSprite;
			break;
		case AgentType.Investigator:
			JobIcon.sprite = PlayerData.ColorPreset.BrainSprite;
			break;
		case AgentType.Infiltrator:
			JobIcon.sprite = PlayerData.ColorPreset.StealthSprite;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The checks run in order: a negative TotalExp means the agent died, an agent at the level cap
	/// shows MAX, and an agent whose current Exp already reached a positive NextExp shows LVUP.
	/// Only the last case animates; the others hold their text for 0.7 s through wait.
	/// </summary>
	private void setStatValue() {
		IsPlaying = true;
		if (_agentexp.TotalExp < 0) {
			DeadIcon.gameObject.SetActive(true);
			LvUpIcon.gameObject.SetActive(false);
			StatValue.text = "DEAD";
			StatValue.color = DeadStatColor;
			StartCoroutine("wait");
		}
		else if ((PlayerData.PlayerAgent[_agentexp.Order].Level >= PlayerData.Settings.AgentLevelCap)) {
			maxed ();
			StartCoroutine("wait");
		}
		else if ((PlayerData.PlayerAgent[_agentexp.Order].Exp >= PlayerData.PlayerAgent[_agentexp.Order].NextExp) &&
		         (PlayerData.PlayerAgent[_agentexp.Order].NextExp > 0)) {
			lvUp();
			StartCoroutine("wait");
		}
		else {
			DeadIcon.gameObject.SetActive(false);
			LvUpIcon.gameObject.SetActive(false);
			StatValue.text = "";
			StatValue.color = ExpStatColor;
			StartCoroutine("exptick");
		}
	}

	/// <summary>
	/// Counts from current Exp up to TotalExp. Example: Exp 100 and total 400 give a step of
	/// (int)7.5 = 7, so the text reads 107, 114 and so on, and the last tick is clamped to 400. If
	/// the total is not above the current Exp, the loop does not run and the text stays empty.
	/// </summary>
	private IEnumerator exptick() {
		IsPlaying = true;
		int tval = (int)PlayerData.PlayerAgent[_agentexp.Order].Exp;
		int tdes = (_agentexp.TotalExp);
		int tinc = (int)StatePlayer.MainMenuManager.CanvasDialog.DialogMissionComplete.GetTicIncrValue(tdes - tval, TickInterval);
		StatePlayer.MusicManager.PlaySFX(SFXType.Text);
		while (tval < tdes) {
			tval = Mathf.Min (tval + tinc, tdes);
			StatValue.text = "" + tval + " Exp";
			yield return new WaitForSeconds(TickInterval);
		}
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		// Shows LVUP only when the final total reaches a positive NextExp.
		if ((tval >= PlayerData.PlayerAgent[_agentexp.Order].NextExp) &&
		    (PlayerData.PlayerAgent[_agentexp.Order].NextExp > 0)) {
			lvUp();
		}
		IsPlaying = false;
	}

	private IEnumerator wait() {
		yield return new WaitForSeconds(0.7f);
		IsPlaying = false;
	}

	private void maxed() {
		DeadIcon.gameObject.SetActive(false);
		LvUpIcon.gameObject.SetActive(false);
		StatValue.text = "MAX";
		StatValue.color = ExpStatColor;
	}

	private void lvUp() {
		DeadIcon.gameObject.SetActive(false);
		LvUpIcon.gameObject.SetActive(true);
		StatValue.text = "LVUP";
		StatValue.color = LvUpStatColor;
	}

	public void Skip() {
		StopAllCoroutines();
		StatePlayer.MusicManager.StopSFX(SFXType.Text);
		// The order differs from setStatValue. The level cap is tested first, but only for living
		// agents, and the level-up test uses the report total instead of the current Exp. A
		// negative total can never pass the level-up test because NextExp must be positive, so it
		// falls through to DEAD.
		if (_agentexp.TotalExp >= 0 && (PlayerData.PlayerAgent[_agentexp.Order].Level >= PlayerData.Settings.AgentLevelCap)) {
			maxed();
		}
		else if ((_agentexp.TotalExp >= PlayerData.PlayerAgent[_agentexp.Order].NextExp) &&
		         (PlayerData.PlayerAgent[_agentexp.Order].NextExp > 0)) {
			lvUp();
		}
		else if (_agentexp.TotalExp < 0) {
			DeadIcon.gameObject.SetActive(true);
			LvUpIcon.gameObject.SetActive(false);
			StatValue.text = "DEAD";
			StatValue.color = DeadStatColor;
		}
		else {
			DeadIcon.gameObject.SetActive(false);
			LvUpIcon.gameObject.SetActive(false);
			StatValue.text = "" + _agentexp.TotalExp + " Exp";
			StatValue.color = ExpStatColor;
		}
		// IsPlaying, set by setStatValue during SetAgent, drops after 0.7 s.
		StartCoroutine("wait");
	}
}
