/*
 * Aborts the mission when tapped in the waiting state, after giving the button sound 0.175 s.
 * Restarting the coroutine means a second tap within that time still aborts only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ButtonAbortMission : MonoBehaviour, IPointerClickHandler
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
        StatePlayer.MissionManager.AbortMission();
    }
}
