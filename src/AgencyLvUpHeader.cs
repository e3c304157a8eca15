/*
 * Fills its Text with the agency's new recruitable agent level and the new max heat each time it
 * is enabled, and blanks the text again when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgencyLvUpHeader : MonoBehaviour
{
	void OnEnable()
	{
		string text = "You can now recruit level " + PlayerData.Agency.CurrentLevel + " agents.";
		text += "\nMax Heat increased to " + PlayerData.MaxHeat + ".";
		GetComponent<Text>().text = text;
	}

	void OnDisable()
	{
		GetComponent<Text>().text = string.Empty;
	}
}
