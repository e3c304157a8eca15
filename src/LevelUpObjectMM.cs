/*
 * Level-up panel that shows its tag while enabled and displays the selected agent's promotion
 * cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpObjectMM : MonoBehaviour
{
    public Text Cost;
    public RectTransform LvUpTag;

    void OnEnable()
    {
        LvUpTag.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        LvUpTag.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        // Cost is level times AgentLevelUpPrice, for example level 3 at 100 reads "$300";
        // PromoteButtonMM uses the same formula.
        Cost.text = "$" + (StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent().Level * PlayerData.Settings.AgentLevelUpPrice);
    }
}
