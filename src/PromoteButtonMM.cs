using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the promote confirmation if money covers level times the level-up price.
/// </summary>
public class PromoteButtonMM : MonoBehaviour, IPointerClickHandler 
{
	/// <summary>
	/// No OnDisable reset here, so disabling during the delay leaves _clicked set and the button
	/// ignoring clicks.
	/// </summary>
	bool _clicked;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!_clicked) {StartCoroutine("click");}
	}

	IEnumerator click()
	{
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);
		yield return new WaitForSeconds(0.3f);

        AgentData selAgent = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();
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
