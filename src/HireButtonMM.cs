/*
 * Hire button for applicants. After the click delay it opens the hire confirmation if the player's
 * money covers the selected applicant's salary, and the InsufficientAgent dialog box otherwise. It
 * does nothing while a click is pending or when there are no applicants.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HireButtonMM : MonoBehaviour, IPointerClickHandler
{
    #region Properties
    private bool _clicked;
    #endregion

    #region MonoBehaviour contract
    void OnDisable()
    {
        // Resetting here keeps a button hidden during the delay from staying locked.
        StopAllCoroutines();
        _clicked = false;
    }
    #endregion

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked && PlayerData.ApplicantAgent.Count > 0)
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

        // Money equal to the salary is enough: 500 against a salary of 500 opens the confirmation,
        // and 499 does not.
        if (PlayerData.Money >= StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent().Salary)
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.HireConfirmation);
        }
        else
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.InsufficientAgent);
        }

        _clicked = false;
    }
    #endregion
}
