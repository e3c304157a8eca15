/*
 * Debug control that sets the agency level from the text of the parent InputField. A click parses
 * and clamps the text, then waits the glitch interval. It then writes the level, resets fame to
 * that level's lower bound and heat to zero, saves all three, and refreshes both debug sliders so
 * their ranges and values match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class ApplyAgencyButton : MonoBehaviour, IPointerClickHandler
{
    public FameSliderDebug SliderFame;
    public HeatSliderDebug SliderHeat;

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

    public void UpdateValue()
    {
        if (_inputfield == null)
            _inputfield = transform.parent.GetComponent<InputField>();

        _inputfield.text = "" + PlayerData.Agency.CurrentLevel;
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

        // Non-numeric or empty text changes nothing: the field shows the current level again.
        int newvalue;
        if (!int.TryParse(_inputfield.text, out newvalue))
        {
            UpdateValue();
            _clicked = false;
            yield break;
        }
        // The range is 1 to the agency level cap. With a cap of 10, "0" becomes 1 and "25" becomes
        // 10, and the field is rewritten to show the clamped value before the wait.
        newvalue = Mathf.Clamp(newvalue, 1, PlayerData.Agency.AgencyLevelCap);
        _inputfield.text = "" + newvalue;

        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        PlayerData.Agency.CurrentLevel = newvalue;
        PlayerData.Agency.Fame = PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel);
        PlayerData.Heat = 0;

        SaveGameManager.SaveAgencyLevel();
        SaveGameManager.SaveFame();
        SaveGameManager.SaveHeat();

        // The fame slider's range depends on the level just set, so it must refresh after the
        // level and fame change.
        SliderFame.UpdateValue();
        SliderHeat.UpdateValue();

        _clicked = false;
    }
}
