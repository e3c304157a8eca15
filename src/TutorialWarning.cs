/*
 * A modal message for a TutorialWarningType that the player dismisses with a left click or Escape.
 * Show sets the text, activates the object and, after one second, enters Waiting so early input is
 * ignored. TutorialManager polls State for Finished and then calls Close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialWarning : MonoBehaviour 
{
	private const float _showinterval = 1.0f;
	
	public TutorialWarningType Type;
	public TutorialItemState State;
	
	public Text Description;

	void Update () 
	{
		if(State == TutorialItemState.Waiting)
		{
			if (Input.GetMouseButtonDown(0) ||
				Input.GetKeyDown(KeyCode.Escape))
			{
				State = TutorialItemState.Finished;
			}
		}   
	}
	
	//set tutorial item to start tutorial
	public void Show(TutorialWarningType warningType)
	{
		State = TutorialItemState.None;
		
		Type = warningType;
		
		switch(Type)
		{
		case TutorialWarningType.RecruitAgent : 
			Description.text = "You have no agent";
		break;
		
		case TutorialWarningType.VacationHeat : 
			Description.text = "We need to keep our heat down. Take a vacation!";
		break;
		
		case TutorialWarningType.SendAgent : 
			Description.text = "No Agent Selected";
			break;
			
		// An unlisted type shows no text.
		default : Description.text = string.Empty;
		break;
		}
		
		// The object is activated first because Unity can't start a coroutine on an inactive
		// GameObject.
		this.gameObject.SetActive(true);
		
		StartCoroutine("show");
	}
	
	private IEnumerator show()
	{
		State = TutorialItemState.None;
		
		yield return new WaitForSeconds(_showinterval);
		
		State = TutorialItemState.Waiting;
	}
	
	/// <summary>
	/// Stops the delay coroutine so it can't set Waiting after the warning is hidden.
	/// </summary>
	public void Close()
	{
		StopAllCoroutines();
		
		this.gameObject.SetActive(false);
	}
}
