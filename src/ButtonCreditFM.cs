/*
 * Opens the credits when clicked: button sound, flash delay, then FrontManager.ShowCredit. The
 * _clicked flag prevents overlapping runs, and disabling the object resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonCreditFM : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked = false;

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
        // The delay lets the click sound and flash play before the credit panel opens.
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);
        StatePlayer.FrontManager.ShowCredit();
        _clicked = false;
    }
}
