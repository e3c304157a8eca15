/*
 * Opens the URL set in the inspector when clicked, after the button sound and flash delay. Repeat
 * clicks are blocked until three frames after the link opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonOpenURL : MonoBehaviour, IPointerClickHandler
{
    public string URL;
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
        Application.OpenURL(URL);
        // The wait counts rendered frames rather than seconds, so its length depends on the frame
        // rate.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        
        _clicked = false;
    }
}
