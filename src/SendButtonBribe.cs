/*
 * After a click sound and the flash interval, asks the main menu manager to bribe the selected
 * funder. _clicked is set at the click itself and cleared when that call returns or the object is
 * disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class SendButtonBribe : MonoBehaviour, IPointerClickHandler
{
    bool _clicked;
    void OnDisable()
    {
        _clicked = false;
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
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);
        StatePlayer.MainMenuManager.BribeSelectedFunder();
        _clicked = false;
    }
}
