/*
 * Plays the button sound, waits the shared glitch interval, then opens the agent list, ignoring
 * further clicks until that finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class AgentsButtonHome : MonoBehaviour, IPointerClickHandler
{
	private bool _clicked;

	void OnDisable()
	{
		StopAllCoroutines();
		// The stopped coroutine never resets the flag, so it is cleared here to let the button
		// work after re-enabling.
		_clicked = false;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(!_clicked)
		{
			StartCoroutine("click");
		}
	}
	private IEnumerator click()
	{
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
		StatePlayer.MainMenuManager.OpenAgentList();
		_clicked = false;
	}
}
