/*
 * Home-screen button that opens the mission grid after the button sound and the shared glitch
 * delay. On enable it shows the money warning whenever GameOverCount is above zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MissionButtonHome : MonoBehaviour, IPointerClickHandler
{
	public WarningMoneyHome MoneyWarning;
	private bool _clicked;

	void OnEnable()
	{
		if(PlayerData.GameOverCount > 0)
		{
			MoneyWarning.gameObject.SetActive (true);
		}
		else
		{
			MoneyWarning.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
		// Unity's null comparison is also true for a destroyed object, so a destroyed warning is
		// skipped here.
		if(MoneyWarning != null)
		{
			MoneyWarning.gameObject.SetActive(false);
		}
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
		// Set first so clicks during the delay do nothing.
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
		StatePlayer.MainMenuManager.OpenMissionGrid();
		_clicked = false;
	}
}
