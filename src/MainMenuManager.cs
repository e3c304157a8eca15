/*
 * Drives the main menu scene as a small state machine: the State field names the screen that is
 * showing, and each public Open, Show or Close method starts a coroutine, looked up by its string
 * name, that animates one screen out and the next one in. Every coroutine sets State to None first
 * and sets the new state only after its waits end, and CommandBack maps each state to the
 * coroutine that steps back from it. Home visits consume one-shot messages queued in StatePlayer
 * in a fixed order: headline, mission speech, funder speeches, heat warnings, game over speech,
 * then tutorials. Purchase, hire, fire, bribe and vacation handlers change PlayerData and save the
 * changed parts through SaveGameManager. ReloadActiveMissions rebuilds the main mission and the
 * field missions as child objects from the saved mission data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NodeMaker.Model;

public class MainMenuManager : MonoBehaviour {
	/// <summary>
	/// The screen that is showing; it is None while a transition runs, and CommandBack has no case
	/// for None, so back presses are dropped until the transition ends.
	/// </summary>
	public MainMenuState State;
	public CanvasOver CanvasOver;
	public CanvasDialog CanvasDialog;
	public AgentListBehaviour AgentList;
	public AgentDetails AgentDetails;
	public MissionMenu MissionMenu;
	public VacationMenu VacationMenu;
	public FunderMenu FunderMenu;
	public GameOverMenu GameOverMenu;
	public WarningBehaviour Warning;
	public LoadingObject LoadingObj;
	public UnityStandardAssets.ImageEffects.Blur CameraBlur;
	public BackgroundBehaviour Background;
	public CameraGlitchFX CameraFX;

	public Transform Home;

	/// <summary>
	/// Instance of the current main mission, created and replaced by ReloadActiveMissions and
	/// parented under this object.
	/// </summary>
	public BaseMission MainMission;
	/// <summary>
	/// One FieldMission per entry in PlayerData.MissionData, rebuilt from scratch by
	/// ReloadActiveMissions.
	/// </summary>
	public List<FieldMission> ActiveMissions;

	/// <summary>
	/// Loads the save before anything else reads PlayerData; when no save exists yet, saving right
	/// away writes the freshly loaded defaults so one exists from then on.
	/// </summary>
	private void Awake() {
		SaveGameManager.LoadAllData();
		if(!SaveGameManager.HasSaveGame) {
			SaveGameManager.SaveAllData();
		}
		// Registers this instance in StatePlayer; other handlers, such as BuySelectedItem and
		// vacationprogress, reach this menu through that static reference.
		StatePlayer.MainMenuManager = this;
		AgentList.Init();

		// Start calls StatePlayer.MusicManager right after Awake, so the instance from this prefab
		// must be registered there by the time Start runs.
		if(StatePlayer.MusicManager == null) {
			MusicManager musicManagerPrefab = Resources.Load<MusicManager>("MusicManager");
			Instantiate(musicManagerPrefab);
		}
		if(StatePlayer.Analytics == null) {
			AnalyticsManager analyticsManagerPrefab = Resources.Load<AnalyticsManager>("AnalyticsManager");
			Instantiate(analyticsManagerPrefab);
		}
	}

	/// <summary>
	/// Returning from a mission (LastState InGame) opens the mission complete dialog; any other
	/// entry, such as from the front menu, goes straight to home.
	/// </summary>
	private void Start() {
		StatePlayer.MusicManager.PlayBGM(BGMType.SpyDemise);

		ReloadActiveMissions();
		if(StatePlayer.LastState == PlayerState.InGame) {
			OpenMissionComplete();
		} else {
			OpenHome();
		}
	}

	private void OnApplicationFocus(bool focusStatus) {
	}

	/// <summary>
	/// Clears the static reference so other code does not reach a destroyed manager after the scene
	/// unloads.
	/// </summary>
	private void OnDestroy() {
		StatePlayer.MainMenuManager = null;
	}

	/// <summary>
	/// Escape acts as back on every screen; a mouse release counts as back only on the game over
	/// screen, where back deletes the save and returns to the front menu.
	/// </summary>
	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			CommandBack();
		}

		if(Input.GetMouseButtonUp(0) && State == MainMenuState.GameOver) {
			CommandBack();
		}
	}

	public void OpenHome() {
		StartCoroutine("home");
	}

	/// <summary>
	/// Runs the home visit: it closes the previous screen via openhome, then shows at most one
	/// queued message or tutorial, checked in a fixed order.
	/// </summary>
	IEnumerator home() {
		// CheckMainMission runs only when no headline or mission speech is still waiting, so
		// finishing a main mission is detected only after earlier messages have been shown; a null
		// value here does not count as empty.
		if(StatePlayer.NewsHeadline == string.Empty &&
		   StatePlayer.MissionSpeech == string.Empty) {
			CheckMainMission();
		}

		// Red background marks danger: heat at its maximum, or game overs at the threshold.
		if(PlayerData.Heat >= PlayerData.MaxHeat || PlayerData.GameOverCount >= StatePlayer.GameOverThreshold) {
			Background.SetState(BackgroundState.Red);
		} else {
			Background.SetState(BackgroundState.Blue);
		}

		// When the threshold is reached with no game over speech pending, home ends with the game
		// over menu; while a speech is pending it plays first in the chain below, and once it is
		// cleared the next home visit ends here.
		if(PlayerData.GameOverCount >= StatePlayer.GameOverThreshold) {
			if(StatePlayer.GameOverSpeech == null ||
			   StatePlayer.GameOverSpeech == string.Empty) {
				CanvasDialog.DialogSpeech.Close();
				CameraBlur.enabled = false;
				CanvasDialog.DimObj.gameObject.SetActive(false);
				yield return new WaitForSeconds(0.3f);
				ShowGameOverMenu();
				CheckAndShowAchievement();
				yield break;
			}
		}

		// Clears any mission and agent choice made before, so the next mission flow starts with
		// nothing selected.
		StatePlayer.SelectedMission = -1;
		StatePlayer.SelectedAgents = new List<int>();

		// Waits for the previous screen to close so the message below is not opened over it.
		yield return StartCoroutine("openhome");

		// Only the first matching branch runs; for example, with a headline and two funder
		// speeches queued, this visit shows the newspaper, and the next two home visits each show
		// one funder speech.
		if(StatePlayer.NewsHeadline != null && StatePlayer.NewsHeadline != string.Empty) {
			yield return StartCoroutine("newspaper");
		} else if(StatePlayer.MissionSpeech != null && StatePlayer.MissionSpeech != string.Empty) {
			ShowDialogSpeech(StatePlayer.MissionSpeech);
			StatePlayer.MissionSpeech = string.Empty;
		} else if(StatePlayer.FunderSpeeches.Count > 0) {
			// Funder speeches are consumed one per home visit, oldest first; a null or empty entry
			// is dropped without showing anything.
			string speech = StatePlayer.FunderSpeeches[0];
			if(speech != null && speech != string.Empty) {
				yield return StartCoroutine("dialogspeech", speech);
			}
			StatePlayer.FunderSpeeches.RemoveAt(0);
		} else if(PlayerData.Heat >= PlayerData.MaxHeat) {
			// At full heat the warning is shown instead of the near heat speech, and that speech
			// is cleared so it does not play later.
			ShowWarning();
			StatePlayer.NearHeatSpeech = string.Empty;
		} else if(StatePlayer.NearHeatSpeech != null && StatePlayer.NearHeatSpeech != string.Empty) {
			yield return StartCoroutine("dialogspeech", StatePlayer.NearHeatSpeech);
			StatePlayer.NearHeatSpeech = string.Empty;
		} else if(StatePlayer.GameOverSpeech != null && StatePlayer.GameOverSpeech != string.Empty) {
			yield return StartCoroutine("dialogspeech", StatePlayer.GameOverSpeech);
			StatePlayer.GameOverSpeech = string.Empty;
		} else if(PlayerData.TutorialData[TutorialManager.FirstID].Status == TutorialDataStatus.None) {
			PlayTutorial(TutorialManager.FirstID);
		} else if(PlayerData.TutorialData[TutorialManager.SecondID].Status == TutorialDataStatus.None) {
			PlayTutorial(TutorialManager.SecondID);
		} else if(PlayerData.TutorialData[TutorialManager.VacationID].Status == TutorialDataStatus.None &&
		          PlayerData.MainMissionManager.ActiveMission > 0) {
			PlayTutorial(TutorialManager.VacationID);
		} else if(PlayerData.TutorialData[TutorialManager.FunderID].Status == TutorialDataStatus.None &&
		          FunderUtility.HasUnlockedFunder) {
			PlayTutorial(TutorialManager.FunderID);
		}

		// Runs after every home visit that did not end in the game over menu.
		CheckAndShowAchievement();
	}

	/// <summary>
	/// Closes whatever screen State named and then shows the home screen; each branch waits for its
	/// own close animation before home appears.
	/// </summary>
	IEnumerator openhome() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;

		if(prevstate == MainMenuState.MissionComplete) {
			CanvasDialog.DialogMissionComplete.Hide();
			CameraBlur.enabled = false;
			CanvasDialog.DimObj.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f); //dialog finish
		} else if(prevstate == MainMenuState.DialogSpeech) {
			CanvasDialog.DialogSpeech.Close();
			CameraBlur.enabled = false;
			CanvasDialog.DimObj.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
		} else if(prevstate == MainMenuState.DialogInputName) {
			CameraBlur.enabled = false;
			CanvasDialog.DimObj.gameObject.SetActive(false);
			// The name dialog's Close returns its duration in seconds, which is waited out here.
			yield return new WaitForSeconds(CanvasDialog.DialogInputName.Close());
		} else if(prevstate == MainMenuState.Funds) {
			// Only the funder list is closed here; from the details view, home is reached through
			// the list first, as CommandBack steps Funds details back to the list.
			if(FunderMenu.State == FunderMenuState.List) {
				yield return new WaitForSeconds(CameraFX.Enable());
				FunderMenu.CloseListMenu();
				yield return new WaitForSeconds(0.1f);
				FunderMenu.gameObject.SetActive(false);
			}
		} else if(prevstate == MainMenuState.LvUpAgency) {
			CanvasDialog.DialogAgencyLvUp.Close();
			CameraBlur.enabled = false;
			CanvasDialog.DimObj.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.1f);
			// After a fixed 0.1 s, it also waits until the level-up dialog has left the Opening
			// state.
			while(CanvasDialog.DialogAgencyLvUp.State == DialogState.Opening) {
				yield return new WaitForEndOfFrame();
			}
		} else if(prevstate == MainMenuState.Newspaper) {
			CanvasDialog.Newspaper.Close();
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			yield return new WaitForSeconds(0.1f);
			while(CanvasDialog.Newspaper.IsPlaying) {
				yield return new WaitForEndOfFrame();
			}
		} else {
			// Arriving from the front menu ends the loading screen and records the main menu as
			// the last state; other arrivals use the glitch effect instead.
			if(StatePlayer.LastState == PlayerState.FrontMenu) {
				StatePlayer.LastState = PlayerState.MainMenu;
				yield return new WaitForSeconds(LoadingObj.CloseLoading());
			} else {
				yield return new WaitForSeconds(CameraFX.Enable());
			}
			// Hides all full-screen menus, since this branch covers arrivals from the agent list,
			// mission menu and vacation screens.
			AgentList.gameObject.SetActive(false);
			MissionMenu.gameObject.SetActive(false);
			VacationMenu.gameObject.SetActive(false);
		}

		Home.gameObject.SetActive(true);
		CanvasOver.Money.gameObject.SetActive(true);
		CanvasOver.Time.gameObject.SetActive(true);
		CanvasOver.ShareButton.gameObject.SetActive(false);
		CanvasOver.BackButton.gameObject.SetActive(false);

		// Home is ready: overlays restored, effect off, and State set last so back works only now.
		CameraFX.Disable();
		State = MainMenuState.Home;
	}

	/// <summary>
	/// Shows the queued headline with blur and dim and the share button visible, then clears the
	/// headline once the animation has played.
	/// </summary>
	IEnumerator newspaper() {
		State = MainMenuState.None;

		Home.gameObject.SetActive(false);
		CameraBlur.enabled = true;
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);
		CanvasOver.ShareButton.gameObject.SetActive(true);
		CanvasDialog.DimObj.gameObject.SetActive(true);

		CanvasDialog.Newspaper.Show(StatePlayer.NewsHeadline);
		yield return new WaitForSeconds(0.1f);
		while(CanvasDialog.Newspaper.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}

		StatePlayer.NewsHeadline = string.Empty;

		// An extra second before State becomes Newspaper keeps a back press from closing the paper
		// just as it lands.
		yield return new WaitForSeconds(1f);
		State = MainMenuState.Newspaper;
	}

	/// <summary>
	/// The marker text "[InsertAgencyName]" opens the agency name input instead of a speech bubble.
	/// </summary>
	public void ShowDialogSpeech(string speech) {
		if(speech == "[InsertAgencyName]") {
			StartCoroutine("inputname");
		} else {
			StartCoroutine("dialogspeech", speech);
		}
	}

	/// <summary>
	/// Hides home and overlays and shows the speech; State becomes DialogSpeech only when the
	/// dialog reports Finished.
	/// </summary>
	IEnumerator dialogspeech(string speech) {
		State = MainMenuState.None;

		Home.gameObject.SetActive(false);
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);
		CanvasDialog.DimObj.gameObject.SetActive(true);
		CameraBlur.enabled = true;

		CanvasDialog.DialogSpeech.Show(speech);
		yield return new WaitForSeconds(0.4f);
		// The fixed 0.4 s wait comes first, then the wait polls once per frame until the dialog
		// reaches Finished.
		while(CanvasDialog.DialogSpeech.State != DialogState.Finished) {
			yield return new WaitForEndOfFrame();
		}

		State = MainMenuState.DialogSpeech;
	}

	public void ShowDialogInputName() {
		StartCoroutine("inputname");
	}

	/// <summary>
	/// Opens the agency name input over the dimmed, blurred home; Show returns its animation
	/// length, which is waited before State is set.
	/// </summary>
	IEnumerator inputname() {
		State = MainMenuState.None;

		Home.gameObject.SetActive(false);
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);
		CanvasDialog.DimObj.gameObject.SetActive(true);
		CameraBlur.enabled = true;

		yield return new WaitForSeconds(CanvasDialog.DialogInputName.Show());

		State = MainMenuState.DialogInputName;
	}

	/// <summary>
	/// Sets State to None without changing it back here, so back presses are ignored while the
	/// warning is up.
	/// </summary>
	public void ShowWarning() {
		State = MainMenuState.None;
		Warning.Show();

		// PublicEnemy gains one point for each time the full heat warning is shown.
		if(PlayerData.AchievementManager.Achievements[AchID.PublicEnemy].Status == AchievementStatus.NotAchieved) {
			PlayerData.AchievementManager.Achievements[AchID.PublicEnemy].CurrentProgress += 1;
			SaveGameManager.SaveAchievement();
			StatePlayer.AchievementNotification.ShowAchievements();
		}
	}

	public void OpenAgentList() {
		StartCoroutine("agentlist");
	}

	/// <summary>
	/// Opens the roster list either from home, with the glitch transition, or from agent details,
	/// by hiding details; from any other state no screen changes, but State still becomes AgentList
	/// after 0.2 s.
	/// </summary>
	IEnumerator agentlist() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		if(prevstate == MainMenuState.Home) {
			yield return new WaitForSeconds(CameraFX.Enable());
			AgentList.Show();
			AgentList.SetState(AgentListItemType.AgentList);
			Home.gameObject.SetActive(false);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasOver.BackButton.gameObject.SetActive(true);
			CameraFX.Disable();
		} else if(prevstate == MainMenuState.AgentDetails) {
			// Hiding details and reusing the already visible list avoids a second glitch
			// transition.
			AgentDetails.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.1f);
			AgentList.Show();
			AgentList.SetState(AgentListItemType.AgentList);
		}
		// Short settle time before back presses are accepted on the list.
		yield return new WaitForSeconds(0.2f);
		State = MainMenuState.AgentList;
	}

	public void OpenAgentDetails(AgentDetailsState desiredState) {
		StartCoroutine("agentdetails", desiredState);
	}

	/// <summary>
	/// Shows agent details in the requested mode after closing the screen it came from.
	/// </summary>
	IEnumerator agentdetails(AgentDetailsState desiredState) {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		if(prevstate == MainMenuState.AgentList) {
			AgentList.Close();
			// AgentList.Close animates out and deactivates its object; polling activeInHierarchy
			// waits exactly until that happens.
			while(AgentList.gameObject.activeInHierarchy) {
				yield return new WaitForEndOfFrame();
			}
		} else if(prevstate == MainMenuState.DialogShop) {
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			CanvasDialog.DialogShop.Close();
			yield return new WaitForSeconds(0.2f);
		} else if(prevstate == MainMenuState.LvUpAgent) {
			// Closes the agent level-up dialog and restores the overlays, dim and blur it covered,
			// then refreshes the agent so the new level is drawn.
			CanvasDialog.DialogAgentLvUp.Close();
			yield return new WaitForSeconds(0.1f);
			while(CanvasDialog.DialogAgentLvUp.IsPlaying) {
				yield return new WaitForEndOfFrame();
			}
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			AgentDetails.RefreshAgent(false);
		}

		AgentDetails.SetState(desiredState);
		AgentDetails.Show();
		// Fixed length of the details opening animation; back is refused until it elapses.
		yield return new WaitForSeconds(1.13f);
		State = MainMenuState.AgentDetails;
	}

	public void OpenMissionGrid() {
		StartCoroutine("missiongrid");
	}

	/// <summary>
	/// Shows the mission grid either from home or from mission details; other previous states fall
	/// through and only set State to MissionMenu.
	/// </summary>
	IEnumerator missiongrid() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		if(prevstate == MainMenuState.Home) {
			yield return new WaitForSeconds(CameraFX.Enable());
			Home.gameObject.SetActive(false);
			CanvasOver.BackButton.gameObject.SetActive(true);
			CameraFX.Disable();
			MissionMenu.gameObject.SetActive(true);
			MissionMenu.State = MissionMenuState.Grid;
			MissionMenu.Grid.Show();
			// Grid opening time; State stays None until it passes.
			yield return new WaitForSeconds(0.63f);
		} else if(prevstate == MainMenuState.MissionMenu && MissionMenu.State == MissionMenuState.Details) {
			MissionMenu.Details.Close();
			yield return new WaitForSeconds(0.1f);
			MissionMenu.State = MissionMenuState.Grid;
			MissionMenu.Grid.Show();
			yield return new WaitForSeconds(0.63f);
		}

		State = MainMenuState.MissionMenu;
	}

	public void OpenMissionDetails() {
		StartCoroutine("missiondetails");
	}

	/// <summary>
	/// Returns to mission details from the grid, or from the agent list or agent details when they
	/// were opened to pick agents for a mission.
	/// </summary>
	IEnumerator missiondetails() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		// From the grid, it waits 0.3 s for the grid to close before showing details.
		if(prevstate == MainMenuState.MissionMenu && MissionMenu.State == MissionMenuState.Grid) {
			MissionMenu.Grid.Close();
			yield return new WaitForSeconds(0.3f);
			MissionMenu.State = MissionMenuState.Details;
			MissionMenu.Details.Show();
			yield return new WaitForSeconds(0.9f);
		} else if(prevstate == MainMenuState.AgentList && AgentList.State == AgentListItemType.SendMission) {
			// The third tutorial only plays after the second and when the agent selection step is
			// first reached.
			if(PlayerData.TutorialData[TutorialManager.SecondID].Status == TutorialDataStatus.Played &&
			   PlayerData.TutorialData[TutorialManager.ThirdID].Status == TutorialDataStatus.None) {
				PlayTutorial(TutorialManager.ThirdID);
			}

			AgentList.Close();
			while(AgentList.gameObject.activeInHierarchy) {
				yield return new WaitForEndOfFrame();
			}
			AgentList.gameObject.SetActive(false);
			MissionMenu.gameObject.SetActive(true);
			MissionMenu.State = MissionMenuState.Details;
			MissionMenu.Details.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		} else if(prevstate == MainMenuState.AgentDetails && AgentDetails.State == AgentDetailsState.SendAgent) {
			if(PlayerData.TutorialData[TutorialManager.SecondID].Status == TutorialDataStatus.Played &&
			   PlayerData.TutorialData[TutorialManager.ThirdID].Status == TutorialDataStatus.None) {
				PlayTutorial(TutorialManager.ThirdID);
			}

			// Details is shown by activating its object, with no opening animation, because it was
			// only hidden while agents were being picked.
			AgentDetails.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.1f);
			MissionMenu.gameObject.SetActive(true);
			MissionMenu.State = MissionMenuState.Details;
			MissionMenu.Details.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		State = MainMenuState.MissionMenu;
	}

	public void OpenAgentMissionList() {
		StartCoroutine("agentmissionlist");
	}

	/// <summary>
	/// State is None during the closing delays, so no other input starts a second transition.
	/// </summary>
	IEnumerator agentmissionlist() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		if(prevstate == MainMenuState.MissionMenu && MissionMenu.State == MissionMenuState.Details) {
			MissionMenu.Details.Close();
			yield return new WaitForSeconds(0.1f);
			MissionMenu.gameObject.SetActive(false);
		} else if(prevstate == MainMenuState.AgentDetails) {
			AgentDetails.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.1f);
		}
		AgentList.Show();
		AgentList.SetState(AgentListItemType.SendMission);
		yield return new WaitForSeconds(0.2f);
		State = MainMenuState.AgentList;
	}

	public void OpenShopDialog() {
		StartCoroutine("shopdialog");
	}

	/// <summary>
	/// Opens the item shop over agent details with dim and blur; the details screen stays below it.
	/// </summary>
	IEnumerator shopdialog() {
		State = MainMenuState.None;
		CanvasDialog.DimObj.gameObject.SetActive(true);
		CameraBlur.enabled = true;
		CanvasDialog.DialogShop.Show();
		yield return new WaitForSeconds(0.8f);
		State = MainMenuState.DialogShop;
	}

	public void OpenDialogBox(DialogBoxType dialogType) {
		StartCoroutine("opendialogbox", dialogType);
	}

	/// <summary>
	/// Shows a modal dialog of the given type; dim and blur are turned on only if not already on,
	/// so opening over the shop keeps its dim as it is.
	/// </summary>
	IEnumerator opendialogbox(DialogBoxType dialogType) {
		State = MainMenuState.None;
		if(!CanvasDialog.DimObj.gameObject.activeInHierarchy) {
			CanvasDialog.DimObj.gameObject.SetActive(true);
		}
		if(!CameraBlur.enabled) {
			CameraBlur.enabled = true;
		}

		// Hides back, money and time while the box is up; closedialog restores them per dialog
		// type.
		CanvasOver.BackButton.gameObject.SetActive(false);
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);

		CanvasDialog.DialogBox.SetType(dialogType);
		CanvasDialog.DialogBox.Show();
		yield return new WaitForSeconds(0.85f);
		State = MainMenuState.DialogBox;
	}

	public void CloseDialog() {
		StartCoroutine("closedialog");
	}

	/// <summary>
	/// Closes the box and, after 0.4 s, returns to the screen that the box's Type belongs to,
	/// restoring that screen's overlays.
	/// </summary>
	IEnumerator closedialog() {
		State = MainMenuState.None;
		CanvasDialog.DialogBox.Close();
		yield return new WaitForSeconds(0.4f);
		// Shop boxes keep blur on and reset the shop to its current state; the others clear dim
		// and blur. A type without a case here leaves State at None.
		switch(CanvasDialog.DialogBox.Type) {
		case DialogBoxType.BuyConfirmation:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DialogShop.SetState(CanvasDialog.DialogShop.State);
			CameraBlur.enabled = true;
			State = MainMenuState.DialogShop;
			break;
		case DialogBoxType.InsufficientShop:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DialogShop.SetState(CanvasDialog.DialogShop.State);
			CameraBlur.enabled = true;
			State = MainMenuState.DialogShop;
			break;
		case DialogBoxType.InsufficientAgent:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.AgentDetails;
			break;
		case DialogBoxType.InsufficientVacation:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(true);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.Vacation;
			break;
		case DialogBoxType.FireConfirmation:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.AgentDetails;
			break;
		case DialogBoxType.HireConfirmation:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.AgentDetails;
			break;
		case DialogBoxType.NoApplicants:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);	
			CameraBlur.enabled = false;
			State = MainMenuState.AgentList;
			break;
		case DialogBoxType.NoSelectedAgent:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.MissionMenu;
			break;
		case DialogBoxType.PromoteConfirmation:
			CanvasOver.BackButton.gameObject.SetActive(true);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(false);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.AgentDetails;
			break;
		// Cancelling the exit dialog returns to home, where back is hidden and money and time are
		// shown.
		case DialogBoxType.ExitGame:
			CanvasOver.BackButton.gameObject.SetActive(false);
			CanvasOver.Money.gameObject.SetActive(true);
			CanvasOver.Time.gameObject.SetActive(true);
			CanvasDialog.DimObj.gameObject.SetActive(false);
			CameraBlur.enabled = false;
			State = MainMenuState.Home;
			break;
		}
	}

	/// <summary>
	/// Buys the item selected in the shop for the agent in details: the price is taken from money
	/// and a clone of the item goes into the chosen slot, replacing what was there.
	/// </summary>
	public void BuySelectedItem() {
		State = MainMenuState.None;

		int slotIndex = CanvasDialog.DialogShop.SlotIndex;
		// Reached through StatePlayer.MainMenuManager, which Awake set to this same instance.
		AgentData selectedAgent = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();
		PlayerData.Money -= CanvasDialog.DialogShop.SelectedData.Price;
		selectedAgent.Items[slotIndex] = CanvasDialog.DialogShop.SelectedData.Clone();
		// Money and the player's agents are saved right away, before any closing animation.
		SaveGameManager.SaveMoney();
		SaveGameManager.SavePlayerAgent();

		StatePlayer.MainMenuManager.AgentDetails.RefreshAgent(false);
		// Any check that the player has enough money happens before this call; this line and those
		// above do not check it.
		StartCoroutine("closedialogbuy");
	}

	/// <summary>
	/// Closes the confirm box and then returns to agent details through the shop close path.
	/// </summary>
	IEnumerator closedialogbuy() {
		CanvasDialog.DialogBox.Close();
		CanvasOver.Money.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		// Setting DialogShop first makes agentdetails take its DialogShop branch, which closes the
		// shop and clears dim and blur.
		State = MainMenuState.DialogShop;
		yield return StartCoroutine("agentdetails", AgentDetails.State);
		CanvasOver.BackButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// The fire coroutine starts first. GetTrumped is counted right away, before the agent is
	/// actually removed.
	/// </summary>
	public void FireSelectedAgent() {
		StartCoroutine("fireselected");

		if (PlayerData.AchievementManager.Achievements[AchID.GetTrumped].Status == AchievementStatus.NotAchieved) {
			PlayerData.AchievementManager.Achievements[AchID.GetTrumped].CurrentProgress += 1;
			SaveGameManager.SaveAchievement();
			StatePlayer.AchievementNotification.ShowAchievements();
		}
	}

	/// <summary>
	/// Removes the agent shown in details from the player's roster and saves the roster.
	/// </summary>
	IEnumerator fireselected() {
		// Firing the last agent empties the roster and steps back twice, 0.8 s apart: when State
		// is DialogBox, the first back closes the box, and the second acts on the state that
		// closedialog left.
		if(PlayerData.PlayerAgent.Count <= 1) {
			PlayerData.PlayerAgent = new List<AgentData>();
			CommandBack();
			yield return new WaitForSeconds(0.8f);
			CommandBack();
		} else {
			// The selected agent is matched by value through findAgent; if it is not found (-1),
			// nothing is removed but the roster is still saved.
			int selected = findAgent(PlayerData.PlayerAgent, AgentDetails.GetSelectedAgent());
			if(selected >= 0) {
				// Waits for the box to close before removing the agent, then shows the first
				// remaining agent.
				yield return StartCoroutine("closedialog");
				yield return new WaitForSeconds(0.2f);
				PlayerData.PlayerAgent.RemoveAt(selected);
				CanvasOver.Money.UpdateText();
				AgentDetails.AgentList = PlayerData.PlayerAgent;
				AgentDetails.Selected = 0;
				AgentDetails.RefreshAgent(false);
			}
		}
		SaveGameManager.SavePlayerAgent();
	}

	public void HireSelectedAgent() {
		StartCoroutine("hireselected");

		// hireselected deducts the salary and adds the agent before its first yield, so the
		// achievement check here already sees the hired agent.
		CheckAndShowAchievement();
	}

	/// <summary>
	/// Hires the agent shown in details: salary off money, a clone into the roster, and the
	/// original removed from the applicants.
	/// </summary>
	IEnumerator hireselected() {
		PlayerData.Money -= AgentDetails.GetSelectedAgent().Salary;
		PlayerData.PlayerAgent.Add(AgentDetails.GetSelectedAgent().Clone());

		// Hiring the last applicant empties the applicant list and steps back twice, as
		// fireselected does for the last agent.
		if(PlayerData.ApplicantAgent.Count <= 1) {
			PlayerData.ApplicantAgent = new List<AgentData>();
			CommandBack();
			yield return new WaitForSeconds(0.8f);
			CommandBack();
		} else {
			int selected = findAgent(PlayerData.ApplicantAgent, AgentDetails.GetSelectedAgent());
			if(selected >= 0) {
				yield return StartCoroutine("closedialog");
				yield return new WaitForSeconds(0.2f);
				PlayerData.ApplicantAgent.RemoveAt(selected);
				CanvasOver.Money.UpdateText();
				AgentDetails.AgentList = PlayerData.ApplicantAgent;
				AgentDetails.Selected = 0;
				AgentDetails.RefreshAgent(false);
			}
		}
		SaveGameManager.SavePlayerAgent();
		SaveGameManager.SaveApplicantAgent();
		SaveGameManager.SaveMoney();
		CanvasOver.Money.UpdateText();
	}

	/// <summary>
	/// Returns the index of the first agent with the same gender, exp and complete name as
	/// selected, or -1; two agents equal on all three are not told apart.
	/// </summary>
	int findAgent(List<AgentData> agents, AgentData selected) {
		int index = -1;
		for(int i = 0; i < agents.Count; i++) {
			if(agents[i].Gender == selected.Gender &&
			   agents[i].Exp == selected.Exp &&
			   agents[i].GetCompleteName() == selected.GetCompleteName()) {
				index = i;
				break;
			}
		}
		return index;
	}

	public void OpenMissionComplete() {
		StartCoroutine("missioncomplete");
	}

	/// <summary>
	/// Shown when the scene is entered from a mission: the loading screen closes first (its Close
	/// returns the seconds to wait), then the result dialog plays with home hidden.
	/// </summary>
	IEnumerator missioncomplete() {
		State = MainMenuState.None;
		yield return new WaitForSeconds(LoadingObj.CloseLoading());
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);
		CanvasOver.BackButton.gameObject.SetActive(false);
		Home.gameObject.SetActive(false);
		CanvasDialog.DialogMissionComplete.Show();

		while(CanvasDialog.DialogMissionComplete.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}
		State = MainMenuState.MissionComplete;
	}

	public void OpenLevelUpAgent() {
		StartCoroutine("lvupagent");
	}

	/// <summary>
	/// Closes the level-up confirm box and plays the agent level-up dialog; the agent is read
	/// before the box closes so the dialog gets the agent that was shown.
	/// </summary>
	IEnumerator lvupagent() {
		State = MainMenuState.None;

		AgentData selectedagent = AgentDetails.GetSelectedAgent();
		CanvasDialog.DialogBox.Close();
		yield return new WaitForSeconds(0.4f);

		CanvasDialog.DialogAgentLvUp.ShowAndLevelUp(selectedagent);
		yield return new WaitForSeconds(0.1f);
		while(CanvasDialog.DialogAgentLvUp.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}
		State = MainMenuState.LvUpAgent;
	}

	public void OpenLevelUpAgency() {
		StartCoroutine("lvupagency");
	}

	/// <summary>
	/// Replaces the mission complete dialog with the agency level-up dialog and saves all data
	/// after the new level is applied.
	/// </summary>
	IEnumerator lvupagency() {
		State = MainMenuState.None;

		CanvasDialog.DialogMissionComplete.Hide();
		yield return new WaitForSeconds(0.3f);

		// Clamped to between 1 and AgencyLevelCap; for example, at cap 10 a level of 9 becomes 10
		// and a level of 10 stays 10.
		PlayerData.Agency.CurrentLevel = Mathf.Clamp(PlayerData.Agency.CurrentLevel+1, 1, PlayerData.Agency.AgencyLevelCap);
		PlayerData.Agency.UnlockLevelRewards();
		CanvasDialog.DialogAgencyLvUp.Show();

		yield return new WaitForSeconds(0.1f);
		while(CanvasDialog.DialogAgencyLvUp.State == DialogState.Opening) {
			yield return new WaitForEndOfFrame();
		}

		SaveGameManager.SaveAllData();

		State = MainMenuState.LvUpAgency;
	}

	/// <summary>
	/// StopAllCoroutines cancels any transition in progress so none of them changes State after the
	/// exit starts.
	/// </summary>
	public void ExitGame() {
		StopAllCoroutines();
		StartCoroutine("exitgame");
	}

	IEnumerator exitgame() {
		State = MainMenuState.None;
		SaveGameManager.SaveAllData();
		Debug.Log("----EXIT GAME----");
		// Waits three fixed time steps, 0.06 s with a 0.02 s step, after saving, before quitting.
		yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
		Application.Quit();
	}

	/// <summary>
	/// Stops running transitions, then leaves for the front menu scene.
	/// </summary>
	public void ToFrontMenu() {
		StopAllCoroutines();
		StartCoroutine("frontmenu");
	}

	/// <summary>
	/// Also started directly by CommandBack from home and game over, where running coroutines are
	/// not stopped first.
	/// </summary>
	IEnumerator frontmenu() {
		State = MainMenuState.None;
		yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
		// ShowLoading returns the seconds until the loading screen covers the view; the scene is
		// loaded only after that.
		yield return new WaitForSeconds(LoadingObj.ShowLoading());
		StatePlayer.LastState = PlayerState.MainMenu;
		// LastState MainMenu tells the next scene where the player came from.
		Application.LoadLevel("PrototypeFrontMenu");
	}

	public void OpenVacationMenu() {
		StartCoroutine("vacationmenu");
	}

	/// <summary>
	/// Opens the vacation list from home with the glitch transition.
	/// </summary>
	IEnumerator vacationmenu() {
		State = MainMenuState.None;
		yield return new WaitForSeconds(CameraFX.Enable());
		VacationMenu.gameObject.SetActive(true);
		Home.gameObject.SetActive(false);
		CameraFX.Disable();

		VacationMenu.SetState(VacationMenuState.VacationListMenu);

		CanvasOver.BackButton.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		State = MainMenuState.Vacation;
	}

	public void StartVacationProgress() {
		StartCoroutine("vacationprogress");
	}

	/// <summary>
	/// Pays for the chosen vacation and runs its progress; State stays Vacation throughout, so back
	/// is ignored while VacationMenu is in VacationProgress.
	/// </summary>
	IEnumerator vacationprogress() {
		if(PlayerData.AchievementManager.Achievements[AchID.LayLow].Status == AchievementStatus.NotAchieved) {
			PlayerData.AchievementManager.Achievements[AchID.LayLow].CurrentProgress += 1;
			SaveGameManager.SaveAchievement();
			StatePlayer.AchievementNotification.ShowAchievements();
		}

		// In80Days only counts the vacation with ID 15.
		if(PlayerData.AchievementManager.Achievements[AchID.In80Days].Status == AchievementStatus.NotAchieved && StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData.ID == 15) {
			PlayerData.AchievementManager.Achievements[AchID.In80Days].CurrentProgress += 1;
			SaveGameManager.SaveAchievement();
			StatePlayer.AchievementNotification.ShowAchievements();
		}

		// The full cost is deducted and saved here, before the vacation animation starts.
		int cost = StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData.Cost;
		PlayerData.Money -= cost;
		SaveGameManager.SaveMoney();

		CanvasOver.Money.UpdateText();

		// The back button is hidden during progress; CommandBack accepts back again once
		// VacationMenu reaches VacationComplete.
		CanvasOver.BackButton.gameObject.SetActive(false);
		VacationMenu.SetState(VacationMenuState.VacationProgress);

		yield return new WaitForSeconds(0.3f);
		// Waits until the vacation screen reports VacationComplete.
		while(VacationMenu.State != VacationMenuState.VacationComplete) {
			yield return new WaitForEndOfFrame();
		}
	}

	//======================== Funder

	public void ShowFunderMenu(FunderMenuState desiredState) {
		StartCoroutine("fundermenu", desiredState);
	}

	/// <summary>
	/// Moves the funder screen to the list or to the details view; State becomes Funds once the
	/// opening animation leaves the Opening state.
	/// </summary>
	IEnumerator fundermenu(FunderMenuState desiredState) {
		MainMenuState prevstate = State;
		State = MainMenuState.None;
		// The list is reached from home, with the glitch, or from details, which is closed first.
		if(desiredState == FunderMenuState.List) {
			if(prevstate == MainMenuState.Home) {
				yield return new WaitForSeconds(CameraFX.Enable());
				CameraFX.Disable();
				Home.gameObject.SetActive(false);
				CanvasOver.BackButton.gameObject.SetActive(true);
			} else if(prevstate == MainMenuState.Funds && FunderMenu.State == FunderMenuState.Details) {
				// Details closes with no wait before the list opens, unlike list to details, which
				// waits 0.2 s.
				FunderMenu.CloseDetailsMenu();
			}

			FunderMenu.ShowListMenu();
			yield return new WaitForSeconds(0.1f);
			while(FunderMenu.State == FunderMenuState.Opening) {
				yield return new WaitForEndOfFrame();
			}
		} else if(desiredState == FunderMenuState.Details) {
			// Details is entered only from the list, which is closed first.
			FunderMenu.CloseListMenu();
			yield return new WaitForSeconds(0.2f);
			FunderMenu.ShowDetailsMenu();
			yield return new WaitForSeconds(0.1f);
			while(FunderMenu.State == FunderMenuState.Opening) {
				yield return new WaitForEndOfFrame();
			}
		}
		// Reached for any desiredState; for states other than List and Details nothing is shown
		// but State is still Funds.
		State = MainMenuState.Funds;
	}

	#region Bribe

	public void ShowBribeDialog() {
		StartCoroutine("showbribedialog");
	}

	/// <summary>
	/// Opens the bribe dialog for the funder selected in the funder details.
	/// </summary>
	IEnumerator showbribedialog() {
		State = MainMenuState.None;
		CameraBlur.enabled = true;
		CanvasOver.BackButton.gameObject.SetActive(false);
		CanvasOver.Money.gameObject.SetActive(false);
		CanvasOver.Time.gameObject.SetActive(false);
		CanvasDialog.DimObj.gameObject.SetActive(true);

		// The funder is set before Show so the dialog opens with its data.
		CanvasDialog.DialogBribe.SetFunder(FunderMenu.MenuDetails.GetSelectedFunder());
		CanvasDialog.DialogBribe.Show();

		yield return new WaitForSeconds(0.75f);
		State = MainMenuState.BribeDialog;
	}

	public void CloseBribeDialog() {
		StartCoroutine("closebribedialog");
	}

	/// <summary>
	/// Restores all overlays and closes the bribe dialog; back works on the funder screen again
	/// after 0.38 s.
	/// </summary>
	IEnumerator closebribedialog() {
		State = MainMenuState.None;
		CameraBlur.enabled = false;
		CanvasOver.BackButton.gameObject.SetActive(true);
		CanvasOver.Money.gameObject.SetActive(true);
		CanvasOver.Time.gameObject.SetActive(true);
		CanvasDialog.DimObj.gameObject.SetActive(false);
		CanvasDialog.DialogBribe.Close();

		yield return new WaitForSeconds(0.38f);
		State = MainMenuState.Funds;
	}

	public void BribeSelectedFunder() {
		StartCoroutine("bribefunder");
	}

	/// <summary>
	/// Turns the bribe amount into affection for the selected funder, takes the money and saves
	/// money and funder data.
	/// </summary>
	IEnumerator bribefunder() {
		State = MainMenuState.None;
		FunderData selectedfunder = FunderMenu.MenuDetails.GetSelectedFunder();
		int moneyamt = CanvasDialog.DialogBribe.MoneyAmount;
		// The entry in PlayerData.FunderData with the same ID as the selected funder is the one
		// updated; if none matches, no money is taken.
		foreach(FunderData d in PlayerData.FunderData) {
			if(d.ID == selectedfunder.ID) {
				// Affection rises by money divided by MoneyPerAffection, rounded down; for
				// example, 250 at 100 per point adds 2 and all 250 is still spent.
				d.Affection += (int)((float)moneyamt / (float)selectedfunder.MoneyPerAffection);
				// Affection is capped at FunderMaxAffection; money spent beyond the cap is not
				// refunded.
				d.Affection = Mathf.Min(d.Affection, (int)PlayerData.Settings.FunderMaxAffection);
				PlayerData.Money -= moneyamt;
				FunderUtility.RefreshFunderItem();
				FunderUtility.RefreshFunderVacation();

				SaveGameManager.SaveMoney();
				SaveGameManager.SaveFunderData();
				break;
			}
		}
		FunderMenu.MenuDetails.UpdateData();

		yield return StartCoroutine("closebribedialog");
	}

	#endregion

	#region Game Over

	/// <summary>
	/// StopAllCoroutines cancels any running transition, including the home coroutine that called
	/// this, so nothing else changes state afterwards. RepoMan counts game overs.
	/// </summary>
	public void ShowGameOverMenu() {
		StopAllCoroutines();
		StartCoroutine("showgameover");

		if(PlayerData.AchievementManager.Achievements[AchID.RepoMan].Status == AchievementStatus.NotAchieved) {
			PlayerData.AchievementManager.Achievements[AchID.RepoMan].CurrentProgress += 1;
			SaveGameManager.SaveAchievement();
			StatePlayer.AchievementNotification.ShowAchievements();
		}
	}

	/// <summary>
	/// Shows the game over menu on a red background; Show returns its animation length, and back is
	/// accepted only after it.
	/// </summary>
	IEnumerator showgameover() {
		State = MainMenuState.None;
		Background.SetState(BackgroundState.Red);

		yield return new WaitForSeconds(GameOverMenu.Show());
		State = MainMenuState.GameOver;
	}

	#endregion

	/// <summary>
	/// Passes the request on to the shared tutorial manager.
	/// </summary>
	public void PlayTutorial(int tutorialID) {
		StatePlayer.TutorialManager.PlayTutorial(tutorialID);
	}

	/// <summary>
	/// Refreshes every achievement, then shows the notification once if at least one is completed
	/// but not yet marked achieved.
	/// </summary>
	public void CheckAndShowAchievement() {
		// IDs run from 0 to TotalAchievement - 1, which assumes achievements are numbered densely
		// from 0.
		for(int i = 0; i < AchID.TotalAchievement; i++) {
			PlayerData.AchievementManager.UpdateAchievement(i);
		}

		foreach(AchievementData achievement in PlayerData.AchievementManager.Achievements) {
			if(achievement.Status == AchievementStatus.NotAchieved &&
			   achievement.Completed) {
				StatePlayer.AchievementNotification.ShowAchievements();
				break;
			}
		}
	}

	#region System

	/// <summary>
	/// Handles back from Escape, Update's game over click, and the double steps in fireselected and
	/// hireselected.
	/// </summary>
	public void CommandBack() {
		// No back at all while a tutorial is playing.
		if(StatePlayer.TutorialManager.State == TutorialManagerState.Playing) {
			return;
		}
		switch(State) {
		// Back from home saves everything and leaves for the front menu.
		case MainMenuState.Home:
			SaveGameManager.SaveAllData();
			StartCoroutine("frontmenu");
			break;
		case MainMenuState.AgentList:
			// The list has two modes: the roster, which goes home, and agent picking for a
			// mission, which returns to mission details.
			if(AgentList.State == AgentListItemType.AgentList) {
				if(StatePlayer.TutorialManager.State == TutorialManagerState.RecruitAgent) {
					// In the recruit tutorial, home is blocked until the roster holds more than
					// Modifier agents, for example more than 1 when Modifier is 1.
					if(PlayerData.PlayerAgent.Count > StatePlayer.TutorialManager.Modifier) {
						StatePlayer.TutorialManager.State = TutorialManagerState.None;
						StartCoroutine("home");
					} else {
						StatePlayer.TutorialManager.ShowWarning(TutorialWarningType.RecruitAgent);
					}
				} else {
					StartCoroutine("home");
				}
			} else {
				// In the send agent tutorial, leaving is blocked until at least one agent is
				// selected.
				if(StatePlayer.TutorialManager.State == TutorialManagerState.SendAgent) {
					if(StatePlayer.IsAgentSelected) {
						StatePlayer.TutorialManager.State = TutorialManagerState.None;
						StartCoroutine("missiondetails");
					} else {
						StatePlayer.TutorialManager.ShowWarning(TutorialWarningType.SendAgent);
					}
				} else {
					StartCoroutine("missiondetails");
				}
			}
			break;
		case MainMenuState.MissionMenu:
			if(MissionMenu.State == MissionMenuState.Grid) {
				StartCoroutine("home");
			} else {
				StartCoroutine("missiongrid");
			}
			break;
		case MainMenuState.AgentDetails:
			// Details goes back to the mission picking list when opened to send an agent or when
			// the list is in SendMission mode, otherwise to the roster.
			if(AgentDetails.State == AgentDetailsState.SendAgent) {
				StartCoroutine("agentmissionlist");
			} else {
				if(AgentList.State == AgentListItemType.SendMission) {
					StartCoroutine("agentmissionlist");
				} else {
					StartCoroutine("agentlist");
				}
			}
			break;
		case MainMenuState.Vacation:
			// Back is ignored during VacationProgress.
			if(VacationMenu.State == VacationMenuState.VacationListMenu ||
			   VacationMenu.State == VacationMenuState.VacationComplete) {
				if(StatePlayer.TutorialManager.State == TutorialManagerState.Vacation) {
					// In the vacation tutorial, home is blocked while heat is still at or above
					// Modifier.
					if(PlayerData.Heat >= StatePlayer.TutorialManager.Modifier) {
						StatePlayer.TutorialManager.ShowWarning(TutorialWarningType.VacationHeat);
					} else {
						StatePlayer.TutorialManager.State = TutorialManagerState.None;
						StartCoroutine("home");
					}
				} else {
					StartCoroutine("home");
				}
			}
			break;
		// Back from the shop closes it through the DialogShop branch of agentdetails.
		case MainMenuState.DialogShop:
			StartCoroutine("agentdetails", AgentDetails.State);
			break;
		case MainMenuState.DialogBox:
			CloseDialog();
			break;
		// After a mission, back levels the agency up when it is below the cap and its fame has
		// reached the cap; otherwise it goes home.
		case MainMenuState.MissionComplete:
			if(PlayerData.Agency.CurrentLevel < PlayerData.Agency.AgencyLevelCap &&
			   PlayerData.Agency.Fame >= PlayerData.Agency.GetFameCap()) {
				StartCoroutine("lvupagency");
			} else {
				StartCoroutine("home");
			}
			break;
		case MainMenuState.Funds:
			if(FunderMenu.State == FunderMenuState.List) {
				StartCoroutine("home");
			} else if(FunderMenu.State == FunderMenuState.Details) {
				StartCoroutine("fundermenu", FunderMenuState.List);
			}
			break;
		case MainMenuState.LvUpAgent:
			StartCoroutine("agentdetails", AgentDetails.State);
			break;
		case MainMenuState.LvUpAgency:
			StartCoroutine("home");
			break;
		case MainMenuState.Newspaper:
			StartCoroutine("home");
			break;
		// Back on game over deletes the save before going to the front menu, so that run cannot be
		// loaded again.
		case MainMenuState.GameOver:
			SaveGameManager.DeleteSaveGame();
			StartCoroutine("frontmenu");
			break;
		}
	}

	#endregion

	#region Main Mission
	/// <summary>
	/// Rebuilds all mission objects from saved data; any mission objects from before are destroyed.
	/// </summary>
	public void ReloadActiveMissions() {
		if(MainMission != null) {
			Destroy(MainMission.gameObject);
		}
		Debug.Log("sdsa: " + PlayerData.MainMissionManager.CurrentMission);
		// CurrentMission works as a prefab; an instance of it becomes a child of this manager.
		MainMission = Instantiate(PlayerData.MainMissionManager.CurrentMission);

		MainMission.name = "(MainMission)" + MainMission.MissionName;
		MainMission.transform.SetParent(transform);

		// Only normal main missions carry saved field data to apply.
		if(PlayerData.MainMissionManager.MissionType == MainMissionType.NormalMission) {
			MainMission.GetComponent<FieldMission>().SetData(PlayerData.MainMissionManager.Data);
		}

		// The decrement and increment cancel, so i stays 0 and each pass destroys the first
		// mission until the list is empty.
		for(int i = 0; i < ActiveMissions.Count; --i, i++) {
			GameObject go = ActiveMissions[0].gameObject;
			ActiveMissions.RemoveAt(0);
			Destroy(go);
		}

		ActiveMissions = new List<FieldMission>();
		// Each saved entry is looked up by ID, built as a new FieldMission named after its title,
		// and then given its saved data.
		foreach(MissionData md in PlayerData.MissionData) {
			NodeMaker.Model.Mission missionData = MissionUtility.GetMissionFromList(md.ID);
			FieldMission fm = new GameObject(missionData.Title, typeof(FieldMission)).GetComponent<FieldMission>();
			fm.CreateFromData(missionData);
			fm.transform.SetParent(transform);
			fm.SetData(md);
			ActiveMissions.Add(fm);
		}
	}

	/// <summary>
	/// Advances the main mission once its progress is full, queuing its headline and speech for
	/// home to show.
	/// </summary>
	public void CheckMainMission() {
		PlayerData.MainMissionManager.UpdateProgress();
		// Nothing is queued while progress is below its maximum.
		if(PlayerData.MainMissionManager.IsProgressMaxed) {
			string headline = PlayerData.MainMissionManager.CurrentMission.NewsHeadline;
			if(headline != null && headline != string.Empty) {
				StatePlayer.NewsHeadline = headline;
			}

			// The speech text is read from the mission's text asset; without one, no mission
			// speech is queued.
			if(PlayerData.MainMissionManager.CurrentMission.DialogSource != null) {
				StatePlayer.MissionSpeech = PlayerData.MainMissionManager.CurrentMission.DialogSource.text;
			}
			// The next mission is set before the reload so the reload instantiates it.
			PlayerData.MainMissionManager.NextMission();
			ReloadActiveMissions();
		}
	}

	#endregion

	public void ShareScrenshot() {
		StartCoroutine("share");
	}

	/// <summary>
	/// Captures the screen and opens the share flow, blocking back by holding State at None until
	/// sharing finishes.
	/// </summary>
	IEnumerator share() {
		MainMenuState prevstate = State;
		State = MainMenuState.None;

		// The capture is written at the end of the frame, so it is taken a frame ahead and the
		// share then finds this screen's file.
		Application.CaptureScreenshot(StatePlayer.ShareManager.ScreenShootName);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		StatePlayer.ShareManager.ShareScreenshot();
		for (int i = 0; i < 3; i++) {
			yield return new WaitForEndOfFrame();
		}
		// Polls each frame until the share manager clears ShareFlag.
		while(StatePlayer.ShareManager.ShareFlag) {
			yield return new WaitForEndOfFrame();
		}

		// Returns to the screen that was showing when the share began.
		State = prevstate;
	}
}
