/*
 * Confirms a new game. After the click sound and glitch delay it switches the open dialog to the
 * tutorial question and sets its State directly, without playing the show animation again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class YewNewGameButtonFM : MonoBehaviour, IPointerClickHandler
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
        // The already open dialog is changed in place, so the tutorial question replaces the
        // new-game text immediately.
        StatePlayer.FrontManager.Dialog.SetContent(DialogFrontState.ConfirmTutorial);
        StatePlayer.FrontManager.Dialog.State = DialogFrontState.ConfirmTutorial;
    }
}
