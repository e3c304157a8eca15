/*
 * Max-heat warning popup. Show activates it, plays the warning sound and lowers the music to the
 * warning volume. The first click restores the sound levels, applies a heat punishment and updates
 * the game-over counter when money is negative. It then saves everything, shows the max-heat
 * dialog followed by the punishment text and hides itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class WarningBehaviour : MonoBehaviour, IPointerClickHandler
{
	public float WakeInterval = 1.5f;

	private bool _clicked;

	void OnDisable()
	{
		StopAllCoroutines();
		_clicked = false;
	}

	public void Show()
	{
		gameObject.SetActive(true);

		StatePlayer.MusicManager.PlaySFX(SFXType.Warning);
		StatePlayer.MusicManager.SetBGMVolume(MusicManager.BGMWarningVolume);

		StartCoroutine("show");
	}
	private IEnumerator show()
	{
		yield return new WaitForSeconds(WakeInterval);
	}

	public void OnPointerClick(PointerEventData eventData)
	{	
		if(!_clicked)
		{
			_clicked = true;

			StatePlayer.MusicManager.StopSFX(SFXType.Warning);
			StatePlayer.MusicManager.SetBGMVolume(MusicManager.BGMDefaultVolume);


			string punishment = HeatPunishmentUtility.Punish();
			
			// On negative money, sudden death sets GameOverCount to the threshold; otherwise a
			// count at zero or below starts at FirstGameOverWarning and a running count is left
			// alone.
			if(PlayerData.Money < 0)
			{
				if(PlayerData.SuddenDeath())
				{
					PlayerData.GameOverCount = StatePlayer.GameOverThreshold;
				}
				else if(PlayerData.GameOverCount <= 0)
				{
					PlayerData.GameOverCount = StatePlayer.FirstGameOverWarning;
				}
			}

			// Saving after the punishment and counter change keeps both.
			SaveGameManager.SaveAllData();

			StatePlayer.MainMenuManager.ShowDialogSpeech(PlayerData.DialogManager.MaxHeatDialog.text + punishment);
			gameObject.SetActive(false);
		}
	}
}
