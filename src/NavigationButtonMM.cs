/*
 * Arrow button on the agent details screen. After the button sound and the ButtonGlitchInterval
 * delay, it moves to the next agent when NavType is Right and to the previous one otherwise.
 * _clicked drops taps during the delay, and OnDisable clears it together with the coroutine, so a
 * button hidden mid-click works again later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class NavigationButtonMM : MonoBehaviour, IPointerClickHandler 
{
    #region Properties
    public NavigationButtonType NavType;

    private bool _clicked;
    #endregion

    #region MonoBehaviour contract
    void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }
    #endregion

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked) { StartCoroutine("click"); }
    }
    #endregion

    #region Coroutines
    IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        // Every value other than Right steps backwards.
        if (NavType == NavigationButtonType.Right)
        {
            StatePlayer.MainMenuManager.AgentDetails.NextAgent();
        }
        else
        {
            StatePlayer.MainMenuManager.AgentDetails.PrevAgent();
        }

        _clicked = false;
    }
    #endregion
}
