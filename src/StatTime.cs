/*
 * Shows the current week and year from PlayerData, such as "Week 3, Year 2", refreshed on enable
 * or when UpdateText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatTime:MonoBehaviour {
	public Text TimeText;

	void OnEnable () {
		UpdateText ();
	}
	public void UpdateText () {
		TimeText.text = "Week " + PlayerData.Week + ", Year " + PlayerData.Year;
	}
}
