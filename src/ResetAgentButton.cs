/*
 * Debug control that asks the save manager to reset the player agent, after the button sound and
 * the flash interval. Repeat clicks are ignored until it finishes or the object is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ResetAgentButton : MonoBehaviour, IPointerClickHandler
{
    bool _clicked;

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

        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

        SaveGameManager.ResetPlayerAgent();

        _clicked = false;
    }
}
