/*
 * Opens a feedback mail link when clicked. After the button sound and flash delay it builds a
 * subject that names the platform and opens it as a mailto URL. It then waits three fixed
 * timesteps before the button accepts another click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ButtonMailFM : MonoBehaviour, IPointerClickHandler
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
        // The subject is escaped for the mailto URL, so the platform's space reads as %20.
        string subject = "Mission_Unpossible_Feedback";
        // Android and WP8 append their platform name; every other platform sends the base subject.
        if (Application.platform == RuntimePlatform.Android)
        {
            subject += " Android";
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            subject += " Windows Phone";
        }
        Application.OpenURL("mailto:feedback@studio.example?subject=" + System.Uri.EscapeDataString(subject));
        // Time.fixedDeltaTime * 3 is, for example, 0.06 s at Unity's default 0.02 step. This keeps
        // a quick second tap from opening the link again.
        yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
        _clicked = false;
    }
}
