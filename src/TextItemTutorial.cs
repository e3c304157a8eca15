/*
 * Shows a text panel, which is the first child, after StartInterval and finishes on a left click
 * or Escape. Input is ignored until the delay has passed and State is Waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TextItemTutorial : TutorialItem 
{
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
	public override void SetToTutorMode()
	{
		State = TutorialItemState.None;
		StartCoroutine("show");
	}
	
	//set tutorial item to finished tutorial
	public override void SetToDefaultMode()
	{
		// Stops a pending show so the panel can't reappear after it is hidden. The object needs at
		// least one child.
		StopAllCoroutines();
		
		State = TutorialItemState.None;
		transform.GetChild(0).gameObject.SetActive(false);
	}
	
	private IEnumerator show()
	{
		State = TutorialItemState.None;
		
		yield return new WaitForSeconds(StartInterval);
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		State = TutorialItemState.Waiting;
	}
}
