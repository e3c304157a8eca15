/*
 * Arrow button on the funder details screen. After the button sound and the glitch interval, it
 * moves the details menu to the next funder if NavType is Next and to the previous one for any
 * other type. A guard drops clicks until that step is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class NavigationButtonFunder:MonoBehaviour,IPointerClickHandler {
	public NavigationButtonType NavType;
	private bool _clicked;

	/// <summary>
	/// The details menu deactivates these buttons on Close, which can cut the coroutine before its
	/// own reset, so the guard is cleared here.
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
		if (NavType == NavigationButtonType.Next) {
			StatePlayer.MainMenuManager.FunderMenu.MenuDetails.NextFunder ();
		} else {
			StatePlayer.MainMenuManager.FunderMenu.MenuDetails.PrevFunder ();
		}
		_clicked = false;
	}
}
