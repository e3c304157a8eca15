/*
 * On enable, shows the name of the agency level entry at the current level index.
 */
using UnityEngine;

public class AgencyRankLvUp : MonoBehaviour
{
	void OnEnable() {
		GetComponent<UnityEngine.UI.Text>().text = "New Agency Rank: " + PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].LevelName;
	}
}
