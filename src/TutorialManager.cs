/*
 * Coordinates tutorials through the static StatePlayer reference. Enabling it copies saved
 * tutorial statuses onto the TutorialLists with matching IDs. PlayTutorial shows the dim overlay,
 * runs one list until it is Played, writes the statuses back to PlayerData and picks a follow-up
 * State. ShowWarning uses the same overlay around the single TutorialWarning.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// IDs compared with TutorialData.ID. First, Second and Vacation pick a follow-up State in
	/// play; any other ID ends in None plus a save.
	/// </summary>
	public const int FirstID = 0;
	public const int SecondID = 1;
	public const int ThirdID = 2;
	public const int VacationID = 3;
	public const int AgentID = 4;
	public const int FunderID = 5;
	public const int TotalID = 6;

	public TutorialWarning Warning;
	public TutorialManagerState State;
	public Transform TutorialCanvas;
	public Transform CanvasOverBlocker;
	public Image DimImage;	
	public int Modifier;
	
	public List<TutorialList> TutorList;
	
	private void Awake()
	{
		StatePlayer.TutorialManager = this;
	}

	private void OnEnable()
	{
		Init();
	}
	
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void OnDestroy()
	{
		StatePlayer.TutorialManager = null;
	}
	
	/// <summary>
	/// A saved entry updates only the first list with the same ID. Entries with no matching list
	/// are ignored.
	/// </summary>
	public void Init()
	{
		SaveGameManager.LoadTutorialData();
		
		foreach(var data in PlayerData.TutorialData)
		{
			foreach(var t in TutorList)
			{
				if(t.Data.ID == data.ID)
				{
					t.Data.Status = data.Status;
					break;
				}
			}
		}
	}
	
	public void PlayTutorial(int tutorialID)
	{
		State = TutorialManagerState.Playing;
		
		TutorialList tutorlist = null;
		
		foreach(var t in TutorList)
		{
			if(t.Data.ID == tutorialID)
			{
				tutorlist = t;
				break;
			}
		}
		
		if(tutorlist != null)
		{
			StartCoroutine("play", tutorlist);
		}
		else State = TutorialManagerState.None;
	}
	
	private IEnumerator play(TutorialList tutorial)
	{
		State = TutorialManagerState.Playing;
		
		TutorialCanvas.gameObject.SetActive(true);
		DimImage.gameObject.SetActive(true);
		CanvasOverBlocker.gameObject.SetActive(true);
		tutorial.Play();
		// A short pause before polling: with a fixedDeltaTime of 0.02 it lasts 0.06 seconds.
		yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
		while(tutorial.Data.Status != TutorialDataStatus.Played)
		{
			yield return new WaitForEndOfFrame();
		}

		TutorialCanvas.gameObject.SetActive(false);
		DimImage.gameObject.SetActive(false);
		CanvasOverBlocker.gameObject.SetActive(false);
		
		updateTutorialData();
		
		// The First, Second and Vacation branches don't save tutorial data here; only the final
		// branch calls SaveTutorialData.
		if(tutorial.Data.ID == FirstID)
		{
			Modifier = 0;
			
			State = TutorialManagerState.RecruitAgent;
		}
		else if(tutorial.Data.ID == SecondID)
		{
			State = TutorialManagerState.SendAgent;
		}
		else if(tutorial.Data.ID == VacationID)
		{
			// Records the heat level current when the vacation tutorial ends.
			Modifier = PlayerData.Heat;
			
			State = TutorialManagerState.Vacation;
		}
		else 
		{
			State = TutorialManagerState.None;
			SaveGameManager.SaveTutorialData();
			
			//check tutorial
			if(PlayerData.AchievementManager.Achievements[AchID.ToTheT].Status == AchievementStatus.Locked)
			{
				// True only if every PlayerData entry is Played; the loop stops at the first one
				// that isn't. An empty list leaves it true.
				bool allcompleted = true;
				
				foreach(TutorialData data in PlayerData.TutorialData)
				{
					bool datacompleted = data.Status == TutorialDataStatus.Played ? true : false;
					allcompleted = allcompleted && datacompleted; 
					
					if(allcompleted == false)
					{
						break;
					}
				}
				
				if(allcompleted == true)
				{
					PlayerData.AchievementManager.Achievements[AchID.ToTheT].CurrentProgress++;
					SaveGameManager.SaveAchievement();
					StatePlayer.AchievementNotification.ShowAchievements();
				}
			}
		}
	}
	
	public void ShowWarning(TutorialWarningType warningType)
	{
		StartCoroutine("warning", warningType);
	}
	
	private IEnumerator warning(TutorialWarningType warningType)
	{
		TutorialCanvas.gameObject.SetActive(true);
		DimImage.gameObject.SetActive(true);
		CanvasOverBlocker.gameObject.SetActive(true);
		Warning.Show(warningType);
		while(Warning.State != TutorialItemState.Finished)
		{
			yield return new WaitForEndOfFrame();
		}
		TutorialCanvas.gameObject.SetActive(false);
		DimImage.gameObject.SetActive(false);
		CanvasOverBlocker.gameObject.SetActive(false);
		
		Warning.Close();
	}
	
	/// <summary>
	/// Reverse of Init: copies each list's status into the first PlayerData entry with the same ID.
	/// </summary>
	private void updateTutorialData()
	{
		foreach(var t in TutorList)
		{
			foreach(var data in PlayerData.TutorialData)
			{
				if(data.ID == t.Data.ID)
				{
					data.Status = t.Data.Status;
					
					break;
				}
			}
		}
	}
}
