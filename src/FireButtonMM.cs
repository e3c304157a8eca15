/*
 * Fire button: a click plays the button sound, waits ButtonGlitchInterval and opens the fire
 * confirmation dialog. Clicks are ignored while one is pending or while the player has no agents.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FireButtonMM : MonoBehaviour, IPointerClickHandler
{
    #region Properties
    private bool _clicked;
    #endregion

    #region MonoBehaviour contract
    /// <summary>
    /// Deactivation stops the coroutine before it clears _clicked, so the flag is reset here;
    /// otherwise a button hidden mid-click would stay locked.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }
    #endregion

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked && PlayerData.PlayerAgent.Count > 0) 
        {
            StartCoroutine("click");
        }
    }
    #endregion

    #region Coroutines
    IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.FireConfirmation);
        
        _clicked = false;
    }
    #endregion
}
