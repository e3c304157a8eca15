/*
 * Animates a button in and, once it is shown, turns a click into a back command for the main menu.
 * Show plays the show animation and keeps IsPlaying set for 0.2 s. A click plays the button sound,
 * waits StatePlayer.ButtonGlitchInterval, then calls CommandBack.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonOKMC : MonoBehaviour, IPointerClickHandler
{
    public bool IsPlaying;

    private bool _clicked;

    public void Show()
    {
        gameObject.SetActive(true);
        // An earlier show still running is stopped, so it cannot clear IsPlaying early; a running
        // click is left to finish.
        StopCoroutine("show");
        StartCoroutine("show");
    }

    private System.Collections.IEnumerator show()
    {
        IsPlaying = true;
        GetComponent<Animator>().Play("button_show");
        yield return new WaitForSeconds(0.2f);
        IsPlaying = false;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while the show animation runs or while an earlier click is still
        // waiting.
        if (!_clicked && !IsPlaying)
        {
            StartCoroutine("click");
        }
    }

    private System.Collections.IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        StatePlayer.MainMenuManager.CommandBack();
        _clicked = false;
    }
}
