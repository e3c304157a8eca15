/*
 * Home-screen button that opens the vacation menu with the same pressed, released and
 * delayed-click pattern as the funds button. Availability is decided on enable from the vacation
 * tutorial status and the main mission manager's active mission. When unavailable the button is
 * greyed out, its caption is hidden and every pointer handler does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VacationButtonHome : MonoBehaviour,
							 	IPointerDownHandler,
							 	IPointerClickHandler,
							 	IPointerUpHandler
{
	public Transform Caption;
	public Color ColorEnabled;
	public Color ColorDisabled;

	private bool _clicked;
	private Animator _animator;
	private Image _image;
	private bool _enable;

	void Awake()
	{
		_animator = GetComponent<Animator>();
		_image = GetComponent<Image>();
	}

	void OnEnable()
	{
		// Disabled only while tutorial entry 3 is unplayed and no main mission is active; either
		// condition alone enables the button.
		if(PlayerData.TutorialData[TutorialManager.VacationID].Status == TutorialDataStatus.Unplayed && PlayerData.MainMissionManager.ActiveMission <= 0)
		{
			_enable = false;
			_image.color = ColorDisabled;
			Caption.gameObject.SetActive(false);
		}
		else
		{
			_enable = true;
			_image.color = ColorEnabled;
			Caption.gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
		_clicked = false;
		// A hidden button ignores pointer events until OnEnable decides again.
		_enable = false;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(_enable)
		{
			_animator.Play("Normal");
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(_enable)
		{
			_animator.Play("button_pressed");
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// A click does nothing while the button is disabled or while an earlier click's delay is
		// still running.
		if(!_clicked && _enable)
		{	
			_animator.Play("button_released");
			StartCoroutine("click");
		}
	}
	private IEnumerator click()
	{
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		// OnDisable stops this wait, so the vacation menu does not open if the button hides first.
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
		StatePlayer.MainMenuManager.OpenVacationMenu();
		_clicked = false;
	}
}
