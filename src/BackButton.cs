/*
 * Turns a click into a back command: plays the button sound, waits the shared flash interval, then
 * calls the main menu manager's CommandBack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class BackButton:MonoBehaviour,IPointerClickHandler {
	private bool _clicked;

	/// <summary>
	/// Resets the guard because a coroutine stopped mid-wait never reaches its own reset, which
	/// would leave the button dead.
	/// </summary>
	void OnDisable () {
		StopAllCoroutines ();
		_clicked = false;
	}

	public void OnPointerClick (PointerEventData eventData) {
		// Clicks are dropped while a press is pending or while the main menu is loading.
		if (_clicked == false && StatePlayer.MainMenuManager.State != MainMenuState.Loading) {
			StartCoroutine ("click");
		}
	}
	IEnumerator click () {
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX (SFXType.Button);
		yield return new WaitForSeconds (StatePlayer.ButtonFlashInterval);
		StatePlayer.MainMenuManager.CommandBack ();
		_clicked = false;
	}
}
