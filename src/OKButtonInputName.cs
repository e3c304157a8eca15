/*
 * Confirms the name-entry dialog. A click plays the button sound and waits the shared glitch
 * interval. It then advances the FirstStep achievement if it is still locked, stores NextDialog's
 * text as the mission speech and opens the home screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OKButtonInputName : MonoBehaviour, IPointerClickHandler
{
    public TextAsset NextDialog;
    private bool _clicked;

    private void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Further clicks are ignored until the coroutine finishes or the object is disabled, since
        // OnDisable clears the flag.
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

        // FirstStep advances only while it is still locked; the progress is saved and
        // the notification shown at once.
        if (PlayerData.AchievementManager.Achievements[AchID.FirstStep].Status == AchievementStatus.Locked)
        {
            PlayerData.AchievementManager.Achievements[AchID.FirstStep].CurrentProgress++;
            SaveGameManager.SaveAchievement();
            StatePlayer.AchievementNotification.ShowAchievements();
        }

        StatePlayer.MissionSpeech = NextDialog.text;
        StatePlayer.MainMenuManager.OpenHome();

        _clicked = false;
    }
}
