/*
 * Plays the end-of-mission dialog as a chain of sections: header, rewards, funder affection, agent
 * experience and an OK button. Coroutines start each section and poll its IsPlaying flag before
 * moving to the next. A left mouse release sets SkipFlag, which the reward, funder and agent steps
 * turn into that section's Skip, jumping it to final values. Each section writes its own results
 * into PlayerData. Only after the OK button step does this class advance the week, reset the
 * report and mission data, and save. Achievements are checked once, as soon as Show is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogMissionComplete : MonoBehaviour {

	public bool IsPlaying = false;
	public bool SkipFlag = false;
	public bool CanSkip = false;

	public MCHeader HeaderObj;
	public MCReward RewardObj;
	public MCFunder FunderObj;
	public MCAgent AgentObj;
	public ButtonOKMC OKButton;

	private Animator _animator;
	private const float _ticinterval = 2f;

	/// <summary>
	/// Hides every section so each one appears only when its step calls its own Show.
	/// StopAllCoroutines keeps a sequence from an earlier Show from running alongside the new one.
	/// </summary>
	public void Show() {
		IsPlaying = true;
		SkipFlag = false;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		RewardObj.gameObject.SetActive(false);
		FunderObj.gameObject.SetActive(false);
		AgentObj.gameObject.SetActive(false);
		OKButton.gameObject.SetActive(false);
		HeaderObj.gameObject.SetActive(false);
		gameObject.SetActive(true);
		StatePlayer.MainMenuManager.CameraBlur.enabled = true;
		StatePlayer.MainMenuManager.CanvasDialog.DimObj.gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("show");

		// Runs before the show coroutine goes past its first yield, while StatePlayer.BattleReport
		// still holds this mission's results. The coroutine replaces that report only at its very
		// end.
		this.checkAchievements();
	}

	/// <summary>
	/// Catches any left-button release while the dialog object is active. Show clears the flag, and
	/// so does each step that reads it.
	/// </summary>
	private void Update() {
		if (Input.GetMouseButtonUp(0)) {
			SkipFlag = true;
		}
	}

	private IEnumerator show() {

		IsPlaying = true;

		//DIM BG
		_animator.Play("Dialog normal");
		yield return new WaitForSeconds(0.1f);
		//header
		yield return StartCoroutine("showheader");
		//reward
		yield return StartCoroutine("showreward");
		//funder
		MissionData mission = StatePlayer.IsMainMission ? PlayerData.MainMissionManager.Data :
		                                     PlayerData.MissionData[StatePlayer.SelectedMission];
		                                     
		// A negative FunderID means the mission has no funder, so the funder section is left out
		// entirely.
		if (mission.FunderID >= 0) {
			yield return StartCoroutine("showfunder");
		}
		//agents
		yield return StartCoroutine("showagents");
		//COMPLETE

		//new week
		yield return StartCoroutine("showbutton");
		// The reward section has already set Money to the report's total by this point, so the
		// weekly money is added on top of it. Hide stops this coroutine too, so hiding before this
		// point leaves the week unadvanced and nothing saved.
		PlayerData.Money += PlayerData.GetWeeklyMoney();
		PlayerData.AddWeek();
		PlayerData.MainMissionManager.UpdateProgress();
		StatePlayer.BattleReport = new BattleReport();
		SaveGameManager.ResetMissionData();
		AgentUtility.RefreshApplicantAgents();
		SaveGameManager.SaveAllData();
		StatePlayer.MainMenuManager.ReloadActiveMissions();
		IsPlaying = false;
	}

	public void Hide() {
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
	
		StopAllCoroutines();
		StartCoroutine("hide");
	}

	private IEnumerator showheader() {
		HeaderObj.Show();
		// Waits two physics steps before polling. This loop does not check SkipFlag, so the header
		// always plays out its own timer.
		yield return new WaitForSeconds(Time.fixedDeltaTime*2f);
		while (HeaderObj.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}
		// A click made during the header is not kept for the reward step.
		SkipFlag = false;
	}

	private IEnumerator showreward() {

		RewardObj.Show();
		yield return new WaitForSeconds(Time.fixedDeltaTime*2f);
		// Leaves the loop when the section finishes or a click arrives. If both happen together,
		// Skip still runs, but the section's apply guard keeps its values from being written
		// twice.
		while (RewardObj.IsPlaying && !SkipFlag) {
			yield return new WaitForEndOfFrame();
		}
		if (SkipFlag) {
			SkipFlag = false;
			RewardObj.Skip();
		}
	}

	private IEnumerator showfunder() {

		FunderObj.Show();
		yield return new WaitForSeconds(Time.fixedDeltaTime*2f);
		while (FunderObj.IsPlaying && !SkipFlag) {
			yield return new WaitForEndOfFrame();
		}

		if (SkipFlag) {
			SkipFlag = false;
			FunderObj.Skip();
		}
	}

	private IEnumerator showagents() {
		AgentObj.Show();
		yield return new WaitForSeconds(Time.fixedDeltaTime*2f);
		while (AgentObj.IsPlaying && !SkipFlag) {
			yield return new WaitForEndOfFrame();
		}

		if (SkipFlag) {
			SkipFlag = false;
			AgentObj.Skip();
		}

	}

	private IEnumerator showbutton() {
		OKButton.Show();
		yield return new WaitForSeconds(Time.fixedDeltaTime*2f);
		// A click cannot skip this step; it waits only for the button's own IsPlaying to drop.
		while (OKButton.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Waits 0.2 s for the hide animation, then deactivates the object, which also stops Update
	/// from catching further clicks.
	/// </summary>
	private IEnumerator hide() {
		_animator.Play("Dialog hide");
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the per-tick step for the count animations: abs(value) * ticInterval / 2, but never
	/// below 1, so a large count ends in about two seconds. Example: value 300 at interval 0.05
	/// gives 300 / 40 = 7.5, which callers cast to 7, giving 43 ticks of 0.05 s. For value 20 the
	/// result is 0.5, raised to 1, so the count takes 20 ticks.
	/// </summary>
	public float GetTicIncrValue(float value, float ticInterval) {

		float res = 1.0f;

		res = Mathf.Abs(value / (2f/ticInterval));
		res = Mathf.Max(res, 1f);

		return res;


	}

	/// <summary>
	/// Each achievement here advances by one only while its status is NotYetStarted, and each
	/// increment saves achievements at once. The notification is shown a single time if any of them
	/// changed.
	/// </summary>
	private void checkAchievements() {
		//25% fail mission
		bool isChanged = false;

		if (!StatePlayer.BattleReport.IsMissionSucceed &&
		    PlayerData.AchievementManager.Achievements[AchID.PartOfTheProcess].Status == AchievementStatus.NotYetStarted) {
			PlayerData.AchievementManager.Achievements[AchID.PartOfTheProcess].CurrentProgress++;
			SaveGameManager.SaveAchievement();
			isChanged = true;
		}
		//25% success a hard mission
		if (StatePlayer.BattleReport.IsMissionSucceed && !StatePlayer.IsMainMission &&
		    PlayerData.AchievementManager.Achievements[AchID.Creed].Status == AchievementStatus.NotYetStarted) {
			// Side missions only: the mission's type is looked up by its ID, and only the
			// Lethality type counts.
			MissionStatType missionType = 
				MissionUtility.GetMissionFromList(PlayerData.MissionData[StatePlayer.SelectedMission].ID).MissionType;
			if (missionType == MissionStatType.Lethality) {
				
				PlayerData.AchievementManager.Achievements[AchID.Creed].CurrentProgress++;
				SaveGameManager.SaveAchievement();
				isChanged = true;
			}
		}
		//50% FINISH MANSION
		if (StatePlayer.BattleReport.IsMissionSucceed &&
		    StatePlayer.IsMainMission &&
		    PlayerData.AchievementManager.Achievements[AchID.ItsNotBlue].Status == AchievementStatus.NotYetStarted &&
		    PlayerData.MainMissionManager.Data.ID == "11") {
			PlayerData.AchievementManager.Achievements[AchID.ItsNotBlue].CurrentProgress++;
			SaveGameManager.SaveAchievement();
			isChanged = true;
		}
		//25% FINISH POLICE OFFICE
		if (StatePlayer.BattleReport.IsMissionSucceed &&
		    StatePlayer.IsMainMission &&
		    PlayerData.AchievementManager.Achievements[AchID.KnightInNoArmor].Status == AchievementStatus.NotYetStarted &&
		    PlayerData.MainMissionManager.Data.ID == "10") {
			PlayerData.AchievementManager.Achievements[AchID.KnightInNoArmor].CurrentProgress++;
			SaveGameManager.SaveAchievement();
			isChanged = true;
		}
		//25% FINISH FINQUARTERS
		if (StatePlayer.BattleReport.IsMissionSucceed &&
		    StatePlayer.IsMainMission &&
		    PlayerData.AchievementManager.Achievements[AchID.WhatsNext].Status == AchievementStatus.NotYetStarted &&
		    PlayerData.MainMissionManager.Data.ID == "16") {
			PlayerData.AchievementManager.Achievements[AchID.WhatsNext].CurrentProgress++;
			SaveGameManager.SaveAchievement();
			isChanged = true;
		}
		//+ APPLIED -
		if (StatePlayer.BattleReport.IsMissionSucceed &&
		    PlayerData.AchievementManager.Achievements[AchID.BusyYear].Status == AchievementStatus.NotYetStarted) {
			PlayerData.AchievementManager.Achievements[AchID.BusyYear].CurrentProgress++;
			SaveGameManager.SaveAchievement();
			isChanged = true;
		}


		if (isChanged) {
			StatePlayer.AchievementNotification.ShowAchievements();
		}

	}
}
