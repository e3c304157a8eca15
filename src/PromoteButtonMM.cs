/*
 * Promote button. After the click delay it opens the promotion confirmation if the player can pay
 * the selected agent's level times AgentLevelUpPrice, and the InsufficientAgent dialog box
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PromoteButtonMM : MonoBehaviour, IPointerClickHandler 
{
	/// <summary>
	/// Disabling during the delay stops the click, so OnDisable clears it.
	/// </summary>
	bool _clicked;
	
	void OnDisable()
	{
		_clicked = false;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!_clicked) {StartCoroutine("click");}
	}

	IEnumerator click()
	{
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        AgentData selAgent = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();
        // Same cost as LevelUpObjectMM.Refresh: level 4 at price 50 needs at least 200 money, and
        // exactly 200 is enough.
        if (PlayerData.Money >= (selAgent.Level * PlayerData.Settings.AgentLevelUpPrice))
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.PromoteConfirmation);
        }
        else
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.InsufficientAgent);
        }

		_clicked = false;
    }
}
