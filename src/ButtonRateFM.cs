/*
 * Asks FrontManager to rate the game when clicked, after the click sound and the 0.17 s flash
 * delay. The _clicked flag stops a second click from starting another coroutine while one is
 * pending.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonRateFM : MonoBehaviour, IPointerClickHandler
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
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);
        StatePlayer.FrontManager.RateGame();
        _clicked = false;
    }
}
