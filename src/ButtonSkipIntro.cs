/*
 * Ends the intro when clicked: it plays the button sound, waits the flash interval, then calls the
 * intro manager's EndIntro.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ButtonSkipIntro : MonoBehaviour, IPointerClickHandler
{
    public IntroManager Manager;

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
            _clicked = true;
            StartCoroutine("click");
        }
    }

    /// <summary>
    /// _clicked is not cleared here, so further clicks are ignored until the object is disabled.
    /// </summary>
    IEnumerator click()
    {
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

        Manager.EndIntro();
    }
}
