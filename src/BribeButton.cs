/*
 * Uses the same delayed-click pattern as the back button, but waits the glitch interval and opens
 * the bribe dialog, with no loading-state check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class BribeButton:MonoBehaviour,IPointerClickHandler {
	private bool _clicked;

	/// <summary>
	/// Clearing the guard here keeps the button usable after it is disabled mid-press.
	/// </summary>
	void OnDisable () {
		StopAllCoroutines ();
		_clicked = false;
	}

	public void OnPointerClick (PointerEventData eventData) {
		if (_clicked == false) {
			StartCoroutine ("click");
		}
	}
	IEnumerator click () {
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX (SFXType.Button);
		yield return new WaitForSeconds (StatePlayer.ButtonGlitchInterval);
		StatePlayer.MainMenuManager.ShowBribeDialog ();
		_clicked = false;
	}
}
