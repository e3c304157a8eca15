/*
 * After a click sound and the glitch interval, opens a no-applicants dialog box when there are no
 * applicants, or else hands the applicant list to the agent details screen with the first
 * applicant selected and opens it in applicants mode. _clicked blocks repeat clicks until then,
 * and disabling cancels the wait and clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class RecruitButton : MonoBehaviour, IPointerClickHandler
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
        if (PlayerData.ApplicantAgent.Count <= 0)
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.NoApplicants);
        }
        else
        {
            StatePlayer.MainMenuManager.AgentDetails.AgentList = PlayerData.ApplicantAgent;
            StatePlayer.MainMenuManager.AgentDetails.Selected = 0;
            StatePlayer.MainMenuManager.OpenAgentDetails(AgentDetailsState.Applicants);
        }

        _clicked = false;
    }
}
