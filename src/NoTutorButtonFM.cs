/*
 * Declines the tutorial on the front menu. After the click sound and glitch delay it shows the
 * loading screen, deletes the save, resets the tutorial data and marks every entry Played. It then
 * sets mission 1 active, saves the active mission, mission progress and tutorial data, and goes to
 * the main menu with the dialog preset to the tutorial-question state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class NoTutorButtonFM : MonoBehaviour, IPointerClickHandler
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
        // ShowLoading returns its own duration, which is waited out before any data changes.
        yield return new WaitForSeconds(StatePlayer.FrontManager.LoadingObject.ShowLoading());
        SaveGameManager.DeleteSaveGame();
        SaveGameManager.ResetTutorialData();
        // The tutorial records are reset first and then each is marked Played, so the saved
        // tutorial data lists all of them as played.
        foreach (TutorialData td in PlayerData.TutorialData)
        {
            td.Status = TutorialDataStatus.Played;
        }
        PlayerData.MainMissionManager.SetActiveMission(1);
        SaveGameManager.SaveActiveMainMission();
        SaveGameManager.SaveMainMissionProgress();
        SaveGameManager.SaveTutorialData();
        // A pause of three fixed timesteps separates the saves from the scene change.
        yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
        // Content and State are set directly, without Show or its animation, so the dialog holds
        // the tutorial state when ToMainMenu runs.
        StatePlayer.FrontManager.Dialog.SetContent(DialogFrontState.ConfirmTutorial);
        StatePlayer.FrontManager.Dialog.State = DialogFrontState.ConfirmTutorial;
        StatePlayer.FrontManager.ToMainMenu();
    }
}
