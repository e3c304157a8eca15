/*
 * Confirms exiting the game. It plays the click sound, waits the glitch interval, saves all data,
 * waits three fixed timesteps and then calls Application.Quit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class YesExitButtonFM : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked = false;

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
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
        SaveGameManager.SaveAllData();
        // A short pause separates SaveAllData from the quit, instead of quitting in the same
        // frame.
        yield return new WaitForSeconds(Time.fixedDeltaTime*3);
        Application.Quit();
    }
}
