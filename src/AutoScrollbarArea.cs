/*
 * Handles touches on the mission log area. Dragging marks the log as touched so it stops
 * auto-scrolling. A short tap skips the running log and progress bar, or returns to the menu once
 * the mission is over. After release, IsTouched is cleared again after TimeOut seconds, unless a
 * new press or drag cancels that wait.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class AutoScrollbarArea : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerClickHandler, IPointerUpHandler
{
    private const float _maxclickdelta = 20f;

    private Vector2 _startpos;
    private float _clickdelta;
    public float TimeOut = 2f;
    
	public void OnPointerDown(PointerEventData eventData)
    {
        _startpos = (Vector2)Input.mousePosition;
        StopCoroutine("touchtimeout");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _clickdelta = Vector2.Distance(_startpos, (Vector2)Input.mousePosition);
        StopCoroutine("touchtimeout");
        StartCoroutine("touchtimeout");
    }

    public void OnDrag(PointerEventData eventData)
    {
        StatePlayer.MissionManager.MissionLog.IsTouched = true;
        StopCoroutine("touchtimeout");
    }

    private IEnumerator touchtimeout()
    {
        yield return new WaitForSeconds(TimeOut);
        StatePlayer.MissionManager.MissionLog.IsTouched = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap counts only if the pointer moved at most 20 units between press and release, so
        // ending a drag does not also skip.
        if (_clickdelta <= _maxclickdelta)
        {
            if (StatePlayer.MissionManager.State == MissionState.GameOver)
            {
                StatePlayer.MissionManager.GoToMenu();
            }
            else
            {
                StatePlayer.MissionManager.MissionProgressbar.SkipPlaying();
                StatePlayer.MissionManager.MissionLog.IsTouched = false;
                StatePlayer.MissionManager.MissionLog.SkipPlaying();
            }
        }
    }

}
