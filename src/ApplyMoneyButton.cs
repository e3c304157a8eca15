/*
 * Debug control that edits the player's money through the parent InputField. Enabling fills the
 * field with the current money. A click parses the text, waits the glitch interval, then stores
 * and saves the value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class ApplyMoneyButton : MonoBehaviour, IPointerClickHandler
{
	InputField _inputfield;
	
	bool _clicked;
	
	void Awake()
	{
		_inputfield = transform.parent.GetComponent<InputField>();
	}
	
	void OnEnable()
	{
		UpdateValue();
	}
	
	void OnDisable()
	{
		_clicked = false;
		StopAllCoroutines();
	}
	
	/// <summary>
	/// The save-reset button also calls this, so the field shows the money loaded after a reset.
	/// </summary>
	public void UpdateValue()
	{
		if(_inputfield == null)
			_inputfield = transform.parent.GetComponent<InputField>();
		
		_inputfield.text = ""+PlayerData.Money;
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

        // The text is parsed before the wait; invalid text keeps the current money. There is no
        // clamp, so negative values are accepted.
        int newvalue;
        if (!int.TryParse(_inputfield.text, out newvalue))
            newvalue = PlayerData.Money;

		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        PlayerData.Money = newvalue;

        SaveGameManager.SaveMoney();

        _clicked = false;
	}
}
