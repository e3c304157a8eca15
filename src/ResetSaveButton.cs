/*
 * Debug control that wipes the save and tutorial data and reloads. It then refreshes the money,
 * agency, fame and heat controls so they show the reloaded values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ResetSaveButton : MonoBehaviour, IPointerClickHandler
{
    public ApplyMoneyButton ButtonMoney;
    public ApplyAgencyButton ButtonAgency;
    public FameSliderDebug SliderFame;
    public HeatSliderDebug SliderHeat;
    public Transform ButtonContinueGame;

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

        // The continue button is hidden during the reset and turned back on afterwards, which runs
        // its OnEnable handlers again with the save state left after deletion.
        ButtonContinueGame.gameObject.SetActive(false);

        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

        SaveGameManager.DeleteSaveGame();

        SaveGameManager.DeleteTutorialData();

        // Reloading must come before the controls refresh, since each one reads PlayerData.
        SaveGameManager.LoadAllData();

        ButtonMoney.UpdateValue();
        ButtonAgency.UpdateValue();
        SliderFame.UpdateValue();
        SliderHeat.UpdateValue();

        ButtonContinueGame.gameObject.SetActive(true);

        _clicked = false;
    }
}
