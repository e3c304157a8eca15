/*
 * Shows the stored agency name in the input field and writes edits back, then saves the name and
 * reloads the active missions.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgencyNameBehaviour : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<InputField>().text = PlayerData.AgencyName;
	}

	public void UpdateAgencyName()
	{
		string prev = PlayerData.AgencyName;
		string next = GetComponent<InputField>().text;

		// Clearing the field keeps the previous name, so the stored name never becomes empty.
		PlayerData.AgencyName = (next == string.Empty) ? prev : next;
		SaveGameManager.SaveAgencyName();

		StatePlayer.MainMenuManager.ReloadActiveMissions();
	}
}
