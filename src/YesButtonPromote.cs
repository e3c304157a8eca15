/*
 * A click plays the button sound and waits StatePlayer.ButtonGlitchInterval. It then hides the
 * agent details' LevelUpObj and opens the level-up screen through the main menu manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class YesButtonPromote : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked;

    /// <summary>
    /// Disabling the object mid-coroutine stops it, so the flag is cleared here.
    /// </summary>
    private void OnDisable()
    {
        _clicked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Repeat clicks are ignored until the coroutine reaches its end and clears the flag.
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

        // LevelUpObj is hidden before OpenLevelUpAgent runs.
        StatePlayer.MainMenuManager.AgentDetails.LevelUpObj.gameObject.SetActive(false);

        StatePlayer.MainMenuManager.OpenLevelUpAgent();
        _clicked = false;
    }
}
