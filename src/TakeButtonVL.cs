using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Detect if the player has selected vacation make sure that player has enougg money in the account
/// </summary>
public class TakeButtonVL : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked;

	void OnDisable()
	{
        StopAllCoroutines();
        _clicked = false;
	}

	public void OnPointerClick(PointerEventData eventData)
    {
        if(!_clicked)
            StartCoroutine("click");
    }

    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        //Check if player has enough money
        if (PlayerData.Money >= StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData.Cost || StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData.Cost <= 0)
            StatePlayer.MainMenuManager.StartVacationProgress();
        else
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.InsufficientVacation);

        _clicked = false;
    }
}
