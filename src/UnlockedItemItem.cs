/*
 * Styles an unlocked item card: the card's Image takes the preset color of the item's buff stat,
 * and the first child's Image shows the item sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedItemItem : MonoBehaviour
{
    public void SetItem(ItemData itemData)
    {
        // A buff type other than these four leaves the current color.
        switch (itemData.BuffType)
        {
            case AgentStatType.Brain:
                GetComponent<Image>().color = PlayerData.ColorPreset.BrainColor;
                break;
            case AgentStatType.Charm:
                GetComponent<Image>().color = PlayerData.ColorPreset.CharmColor;
                break;
            case AgentStatType.Stealth:
                GetComponent<Image>().color = PlayerData.ColorPreset.StealthColor;
                break;
            case AgentStatType.Lethality:
                GetComponent<Image>().color = PlayerData.ColorPreset.LethalityColor;
                break;
        }

        // Needs at least one child that has an Image.
        transform.GetChild(0).GetComponent<Image>().sprite = itemData.Sprite;
    }
}
