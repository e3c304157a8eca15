/*
 * Shows the player's money and the weekly net, computed as total funder money minus total agent
 * salaries. The net is green when zero or positive and red when negative, and both texts refresh
 * on enable or when UpdateText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatMoney:MonoBehaviour {
	public Text Money,Nett;

	string _moneystring;
	string _netstring;
	Color _netmincolor;
	Color _netpluscolor;

	void Awake () {
		// Channel values are given as 0–255 and divided by 255 to get Unity's 0–1 range.
		_netmincolor = new Color (227f, 30f, 30f, 255f) / 255f;
		_netpluscolor = new Color (71f, 154f, 60f, 255f) / 255f;
	}
	void OnEnable () {
		UpdateText ();
	}
	public void UpdateText () {
		int net = 0;
		net += FunderUtility.GetTotalMoney ();
		net -= AgentUtility.GetTotalSalaries ();
		if (net == 0) {
			Nett.color = _netpluscolor;
			_netstring = "$0";
		} else if (net < 0) {
			Nett.color = _netmincolor;
			// A net of -150 shows as "-$150", with the minus sign before the dollar sign.
			_netstring = "-$" + Mathf.Abs (net);
		} else {
			Nett.color = _netpluscolor;
			_netstring = "$" + net;
		}
		_moneystring = "$" + PlayerData.Money;
		Money.text = _moneystring;
		Nett.text = _netstring;
	}
}
