/*
 * Debug control that copies the heat slider's integer value into the player's heat after the
 * glitch interval and saves it. Repeat clicks are ignored while one is pending, and disabling the
 * object cancels it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ApplyHeatButton : MonoBehaviour, IPointerClickHandler
{
    public HeatSliderDebug Slider;

    bool _clicked;

    void OnDisable()
    {
        _clicked = false;
        StopAllCoroutines();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
        {
            _clicked = true;
            StartCoroutine("click");
        }
    }

    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        PlayerData.Heat = Slider.SliderValue;

        SaveGameManager.SaveHeat();

        _clicked = false;
    }
}
