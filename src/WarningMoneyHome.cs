/*
 * Shows the weeks left before game over: the threshold minus GameOverCount, clamped between 0 and
 * the threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningMoneyHome : MonoBehaviour
{
	public Text WarningText;

	void OnEnable()
	{
		int weeksleft = StatePlayer.GameOverThreshold - PlayerData.GameOverCount;
		weeksleft = Mathf.Clamp(weeksleft, 0, StatePlayer.GameOverThreshold);
		WarningText.text = "" + weeksleft;

		// 2 gives "2 Weeks Left", while 1 or 0 gives the singular "Week Left".
		if(weeksleft > 1)
		{
			WarningText.text += " Weeks Left";
		}
		else
		{
			WarningText.text += " Week Left";
		}
	}
}
