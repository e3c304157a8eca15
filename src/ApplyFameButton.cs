/*
 * Debug control that stores the fame slider's integer value as the agency's fame and saves it,
 * after the button sound and the glitch interval. The _clicked flag ignores repeat clicks until
 * the coroutine ends or the object is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ApplyFameButton : MonoBehaviour, IPointerClickHandler
{
    public FameSliderDebug Slider;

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

        PlayerData.Agency.Fame = Slider.SliderValue;

        SaveGameManager.SaveFame();

        _clicked = false;
    }
}
