/*
 * Turns a short tap on a log area into a skip of the running log and progress bar, or into a
 * return to the menu once the mission is over. A tap counts only if the pointer moved at most 10
 * units between press and release. Drags are not tracked here, so the log is never marked as
 * touched.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StaticScrollbarArea : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    private const float _maxclickdelta = 10f;

    private Vector2 _startpos;
    private float _clickdelta;

	public void OnPointerDown(PointerEventData eventData)
    {
        _startpos = (Vector2)Input.mousePosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _clickdelta = Vector2.Distance(_startpos, (Vector2)Input.mousePosition);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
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
