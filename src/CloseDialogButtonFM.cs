/*
 * Closes the open front-menu dialog when clicked. It plays the click sound and waits
 * ButtonGlitchInterval, 0.3 s rather than the 0.17 s flash delay of the plain buttons, then calls
 * FrontManager.CloseDialog.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class CloseDialogButtonFM : MonoBehaviour, IPointerClickHandler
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
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
        StatePlayer.FrontManager.CloseDialog();
        _clicked = false;
    }
}
