using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Initialize the reward item and show in the grid menu
/// </summary>
public class RewardItemMG : MonoBehaviour {

    public Text RewardFame, RewardMoney;

    public void SetMission(MissionData data)
    {
        // Money is prefixed with a dollar sign and fame is shown as a plain number.
        RewardFame.text = ""+data.FameReward;
        RewardMoney.text = "$"+data.MoneyReward;
    }
}
