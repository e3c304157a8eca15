/*
 * Accepts the tutorial on the front menu. After the click sound and glitch delay it shows the
 * loading screen, deletes the save game and the tutorial data, waits briefly, then goes to the
 * main menu with the dialog preset to the tutorial-question state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class YesTutorButtonFM : MonoBehaviour, IPointerClickHandler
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
        yield return new WaitForSeconds(StatePlayer.FrontManager.LoadingObject.ShowLoading());
        SaveGameManager.DeleteSaveGame();
        // Unlike declining, this deletes the tutorial data outright instead of marking entries
        // Played, and sets no active mission.
        SaveGameManager.DeleteTutorialData();
        yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
        // Content and State are set directly, with no animation, before the menu change.
        StatePlayer.FrontManager.Dialog.SetContent(DialogFrontState.ConfirmTutorial);
        StatePlayer.FrontManager.Dialog.State = DialogFrontState.ConfirmTutorial;
        StatePlayer.FrontManager.ToMainMenu();
    }
}
