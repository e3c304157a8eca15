/*
 * Shows the name of the agency's current level, refreshed on enable or whenever UpdateText is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgencyRankHome : MonoBehaviour
{
	void OnEnable()
	{
		UpdateText();
	}

	public void UpdateText()
	{
		GetComponent<Text>().text = PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].LevelName;
	}
}
