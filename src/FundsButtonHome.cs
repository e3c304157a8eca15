/*
 * Home-screen button that opens the funder list. It is available only when FunderUtility reports
 * an unlocked funder. On enable it sets the enabled or disabled colour and shows or hides the
 * caption. While enabled, pointer down, up and click play the pressed, normal and released
 * animations. A click plays the button sound, waits the shared glitch interval, then asks the main
 * menu to show the funder menu in List state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FundsButtonHome : MonoBehaviour,
							 IPointerDownHandler,
							 IPointerClickHandler,
							 IPointerUpHandler
{
	public Transform Caption;

	private bool _clicked;
	public Color ColorEnabled;
	public Color ColorDisabled;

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
		if(FunderUtility.HasUnlockedFunder)
		{
			_enable = true;
			_image.color = ColorEnabled;
			Caption.gameObject.SetActive(true);
		}
		else
		{
			_enable = false;
			_image.color = ColorDisabled;
			Caption.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
		_clicked = false;
		// Clearing both flags and stopping the click means nothing opens after the button hides,
		// and the next OnEnable decides availability again.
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
		// _clicked blocks repeat clicks during the delay.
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
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
		StatePlayer.MainMenuManager.ShowFunderMenu(FunderMenuState.List);
		_clicked = false;
	}
}
