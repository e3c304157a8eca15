/*
 * Button that plays a click sound, waits the shared glitch interval, then closes the bribe dialog.
 * _clicked blocks repeat clicks during the wait, and OnDisable cancels the wait and clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class CancelButtonBribe : MonoBehaviour, IPointerClickHandler
{
    bool _clicked;
    void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
        {
            StartCoroutine("click");
        }
    }
    IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
        StatePlayer.MainMenuManager.CloseBribeDialog();
        _clicked = false;
    }
}
