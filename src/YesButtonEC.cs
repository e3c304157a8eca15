/*
 * A click plays the button sound, waits StatePlayer.ButtonGlitchInterval, then calls ToFrontMenu
 * on the main menu manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class YesButtonEC : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked;

    private void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Repeat clicks are ignored until the coroutine ends. OnDisable also clears the flag,
        // because a stopped coroutine would leave it set.
        if (!_clicked)
        {
            StartCoroutine("click");
        }
    }

    private System.Collections.IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
        StatePlayer.MainMenuManager.ToFrontMenu();
        _clicked = false;
    }
}
