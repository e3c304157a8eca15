/*
 * Shows the total funder money after a dollar sign, such as "$1500".
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalFundsText : MonoBehaviour
{
	void OnEnable()
	{
		SetText();
	}

	public void SetText()
	{
		GetComponent<Text>().text = "$" + FunderUtility.GetTotalMoney();
	}
}
