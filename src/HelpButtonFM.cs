/*
 * Opens the help panel. A click plays the sound and sets the menu state to None so Escape is
 * ignored during the flash interval, then asks the front manager to show help.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class HelpButtonFM : MonoBehaviour, IPointerClickHandler
{
	bool _clicked;

	void OnDisable()
	{
		_clicked = false;
		StopAllCoroutines();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if(!_clicked)
		{
			_clicked = true;
			StartCoroutine("click");
		}
	}
	
	IEnumerator click()
	{
		_clicked = true;
		
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		StatePlayer.FrontManager.State = FrontMenuState.None;

        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

		StatePlayer.FrontManager.ShowHelp();

        _clicked = false;
	}
}
