/*
 * Continues the mission when tapped in the waiting state, after giving the button sound 0.175 s. A
 * second tap within that time restarts the wait, so the mission continues only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ButtonContinueMission : MonoBehaviour, IPointerClickHandler
{
   public void OnPointerClick(PointerEventData eventData)
    {
        if (StatePlayer.MissionManager.State == MissionState.Waiting)
        {
            StopCoroutine("click");
            StartCoroutine("click");
        }
    }

    private IEnumerator click()
    {
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.175f); 
        StatePlayer.MissionManager.ContinueMission();
    }
}
