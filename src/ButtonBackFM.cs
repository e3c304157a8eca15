/*
 * Goes back one menu when clicked. It plays the button sound, waits the flash interval, then calls
 * FrontManager.CommandBack. _clicked drops further clicks until that finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonBackFM : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked = false;

    void OnDisable()
    {
        // Disabling stops the coroutine before it can clear the flag, so the flag is reset here.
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
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);
        StatePlayer.FrontManager.CommandBack();
        _clicked = false;
    }
}
