/*
 * A click closes the newspaper through the main menu's back command, unless its animation is still
 * running.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewsArea : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!StatePlayer.MainMenuManager.CanvasDialog.Newspaper.IsPlaying) {
			StatePlayer.MainMenuManager.CommandBack();
		}
	}
}
