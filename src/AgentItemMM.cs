/*
 * Drives one item slot: SetItem fills it from an ItemData and a slot index, and a click opens the
 * shop dialog for that slot. A null item hides the slot. A negative ID shows an empty slot with a
 * plus sign. Any other ID shows the item's sprite on a background tinted by its buff stat.
 * _clicked blocks repeat clicks during the short delay, and it keeps a slot set up with enable
 * false from reacting at all.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AgentItemMM : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Slot index handed to the shop dialog on click; it stays -1 until SetItem runs.
    /// </summary>
    public int ItemIndex = -1;

    public Image PlusImage;
    public Image ItemImage;

    private bool _clicked;

    public void SetItem(ItemData data, int itemIndex, bool enable)
    {
        ItemIndex = itemIndex;
        // A disabled slot starts locked, so OnPointerClick ignores it until SetItem is called
        // again with enable true.
        _clicked = !enable;

        if(data != null)
        {
            Image image = transform.GetComponent<Image>();
            // Near-black fallback tint, about 0.05 per channel, used for empty slots and for buff
            // types without a preset colour.
            Color defaultColor = new Color(13f / 255f, 13f / 255f, 13f / 255f, 1f);

            if (data.ID >= 0)
            {
                ItemImage.sprite = data.Sprite;

                switch (data.BuffType)
                {
                    case AgentStatType.Brain:
                        image.color = PlayerData.ColorPreset.BrainColor;
                        break;

                    case AgentStatType.Charm:
                        image.color = PlayerData.ColorPreset.CharmColor;
                        break;

                    case AgentStatType.Lethality:
                        image.color = PlayerData.ColorPreset.LethalityColor;
                        break;

                    case AgentStatType.Stealth:
                        image.color = PlayerData.ColorPreset.StealthColor;
                        break;

                    default:
                        image.color = defaultColor;
                        break;
                }

                ItemImage.gameObject.SetActive(true);
                PlusImage.gameObject.SetActive(false);
            }
            else
            {
                image.color = defaultColor;
                ItemImage.gameObject.SetActive(false);
                PlusImage.gameObject.SetActive(true);
            }

            gameObject.SetActive(true);
        }
        else
        {
            ItemImage.gameObject.SetActive(false);
            PlusImage.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked) { StartCoroutine("click"); }
    }
    #endregion

    #region Coroutines
    IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.1f);

        // SlotIndex must be written before OpenShopDialog is called, so the dialog opens on this
        // slot.
        StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SlotIndex = ItemIndex;
        StatePlayer.MainMenuManager.OpenShopDialog();

        _clicked = false;
    }
    #endregion
}
