/*
 * Debug hotkeys, polled every frame in Update. While Shift is held, repeated P, M or D presses
 * reset the agents, reset mission data or delete the save. Holding H, M, L or F with Equals or
 * Minus changes heat, money, agency level or fame and saves the changed value. Comma and period
 * switch the time scale between half and normal speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugManager : MonoBehaviour {
	public FunderReward LL;
	public List<FunderReward> Reward;
	public TextAsset DebugDialog;
	/// <summary>
	/// The count of the 'd' Key while holding the 'shift' key
	/// </summary>
	int _deletecount;
	
	/// <summary>
	/// The count of the 'p' Key while holding the 'shift' key
	/// </summary>
	int _agentresetcount;
	
	/// <summary>
	/// The count of the 'm' Key while holding the 'shift' key
	/// </summary>
	int _missionresetcount;

	int _levelupcount;
	
	#region init and final methods
	// Use this for initialization
	void Start() {
		_agentresetcount = 0;
		_deletecount = 0;
		_missionresetcount = 0;
	}
	#endregion
	/// <summary>
	/// Two quadratics scaled by the MLevelToDifficulties setting f. Both give f at level 1. Level 2
	/// gives (0.5 + 1.75) * f = 2.25f, and level 3 gives (2.88 + 2.04) * f = 4.92f.
	/// </summary>
	private float getDifficultyPoint(float lv){
		if(lv <= 2){
			float x = lv;
			float a = 0.125f, b = 0.875f;
			float f = PlayerData.Settings.MLevelToDifficulties;
			return (a * Mathf.Pow(x, 2) + b * x) * f;
		} else {
			float x = lv;
			float a = 0.32f, b = 0.68f;
			float f = PlayerData.Settings.MLevelToDifficulties;
			return (a * Mathf.Pow(x, 2) + b * x) * f;
		}
	}
	// Update is called once per frame
	void Update () {
		//Reset Agent
		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
			// The counter starts at 0 and fires only when it is already 4, so the fifth press does
			// the reset. Presses are never forgotten between frames; the count returns to 0 only
			// after firing.
			if(Input.GetKeyDown(KeyCode.P)){
				if(_agentresetcount >= 4){
					SaveGameManager.ResetPlayerAgent();
					SaveGameManager.ResetApplicantAgent();
					_agentresetcount = 0;
				} else {
					_agentresetcount++;
				}
			}

			if(Input.GetKeyDown(KeyCode.M)){
				if(_missionresetcount >= 4){
					SaveGameManager.ResetMissionData();
					_missionresetcount = 0;
				} else {
					_missionresetcount++;
				}
			}
			
			if(Input.GetKeyDown(KeyCode.D)){
				if(_deletecount >= 4){
					SaveGameManager.DeleteSaveGame();
					_deletecount = 0;
				} else {
					_deletecount++;
				}
			}
		}	

		if(Input.GetKey(KeyCode.H)){//Heat +/- 100
			if(Input.GetKeyDown(KeyCode.Equals)){
				PlayerData.Heat = Mathf.Clamp(PlayerData.Heat + 100, 0, PlayerData.MaxHeat);
				print("heat INCREASED: " + PlayerData.Heat);
			} else if(Input.GetKeyDown(KeyCode.Minus)){
				PlayerData.Heat = Mathf.Clamp(PlayerData.Heat - 100, 0, PlayerData.MaxHeat);
				print("heat DECREASED" + PlayerData.Heat);
			}
		}
		
		// Unlike heat, money has no clamp here, so decreases can take it below zero. The UI label
		// is refreshed before the value is saved.
		if(Input.GetKey(KeyCode.M)){//Money +/- 1000
			if(Input.GetKeyDown(KeyCode.Equals)){
				PlayerData.Money += 1000;
				StatePlayer.MainMenuManager.CanvasOver.Money.UpdateText();
				SaveGameManager.SaveMoney();
				print("money INCREASED");
			} else if(Input.GetKeyDown(KeyCode.Minus)){
				PlayerData.Money -= 1000;
				StatePlayer.MainMenuManager.CanvasOver.Money.UpdateText();
				SaveGameManager.SaveMoney();
				print("money DECREASED");
			}
		}

		// Comma halves game time speed and period restores normal speed. Neither depends on a held
		// key.
		if(Input.GetKeyDown(KeyCode.Comma)){
			Time.timeScale = .5f;
		}
		if(Input.GetKeyDown(KeyCode.Period)){
			Time.timeScale = 1.0f;
		}
		
		//Level +/-
		if(Input.GetKey(KeyCode.L)){
			if(Input.GetKeyDown(KeyCode.Equals)){
				// The level is capped at AgencyLevelCap, and fame is reset to the new level's
				// lower bound so the two stay consistent.
				PlayerData.Agency.CurrentLevel = Mathf.Min(PlayerData.Agency.CurrentLevel + 1, PlayerData.Agency.AgencyLevelCap);
				PlayerData.Agency.Fame = PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel);
				SaveGameManager.SaveAgencyLevel();
				SaveGameManager.SaveFame();
				print("Level Increased");
			} else if(Input.GetKeyDown(KeyCode.Minus)){
				// The lowest level these keys can reach is 0.
				PlayerData.Agency.CurrentLevel = Mathf.Max(PlayerData.Agency.CurrentLevel - 1, 0);
				PlayerData.Agency.Fame = PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel);
				SaveGameManager.SaveAgencyLevel();
				SaveGameManager.SaveFame();
				print("Level Decreased");
			}
		}

		if(Input.GetKey(KeyCode.F)){//Fame +/- 10
			if(Input.GetKeyDown(KeyCode.Equals)){
				// Fame stays between the current level's lower bound and GetFameCap, so these keys
				// never move the agency into another level.
				PlayerData.Agency.Fame = Mathf.Clamp(PlayerData.Agency.Fame + 10, PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel), PlayerData.Agency.GetFameCap());
				SaveGameManager.SaveFame();
				print("Fame Increased || Cap: " + PlayerData.Agency.GetFameCap());
			} else if(Input.GetKeyDown(KeyCode.Minus)){
				PlayerData.Agency.Fame = Mathf.Clamp(PlayerData.Agency.Fame - 10, PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel), PlayerData.Agency.GetFameCap());
				SaveGameManager.SaveFame();
				print("Fame Decreased || Cap: " + PlayerData.Agency.GetFameCap());
			}
		}
	}
}
