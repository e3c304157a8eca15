/*
 * A click plays the button sound, waits the flash interval, then asks the main menu manager to
 * share a screenshot, with _clicked blocking further clicks meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class ShareButton:MonoBehaviour,IPointerClickHandler {
	private bool _clicked;

	/// <summary>
	/// Clears the guard, because stopping the coroutine skips its final reset.
	/// </summary>
	void OnDisable () {
		_clicked = false;
		StopAllCoroutines ();
	}
	public void OnPointerClick (PointerEventData eventData) {
		if (!_clicked) {
			_clicked = true;
			StartCoroutine ("click");
		}
	}
	IEnumerator click () {
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX (SFXType.Button);
		yield return new WaitForSeconds (StatePlayer.ButtonFlashInterval);
		StatePlayer.MainMenuManager.ShareScrenshot ();
		_clicked = false;
	}
}
