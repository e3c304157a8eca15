/*
 * Handles the OK button of the speech dialog. After a click sound and a delay, it opens the home
 * screen if the speech has finished, or advances it if it is waiting; in any other state the click
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class OKButtonSpeech : MonoBehaviour, IPointerClickHandler {

	public Text Caption;

	/// <summary>
	/// Blocks further clicks during the delay. OnDisable clears it, because stopping the coroutine
	/// skips its own reset.
	/// </summary>
	private bool _clicked = false;

	private void OnDisable() {
		StopAllCoroutines();
		_clicked = false;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!_clicked) {
			StartCoroutine("click");
		}	
	}

	private IEnumerator click() {

		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
		
		if (StatePlayer.MainMenuManager.CanvasDialog.DialogSpeech.State == DialogState.Finished) {
			StatePlayer.MainMenuManager.OpenHome();
		}
		else if (StatePlayer.MainMenuManager.CanvasDialog.DialogSpeech.State == DialogState.Waiting) {
			StatePlayer.MainMenuManager.CanvasDialog.DialogSpeech.Next();
		}
		_clicked = false;
	}
}
