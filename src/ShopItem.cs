/*
 * Shows one item card in the shop list and turns a click into a purchase dialog. SetItem fills the
 * card from an item and from whether the selected agent owns it: a locked item the agent does not
 * own shows a black icon and no price, and an owned item shows the equipped label. A click on a
 * card that is neither owned nor locked stores its data as the shop's selection. After the release
 * animation it opens either the buy confirmation or the insufficient-funds dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopItem : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    public Image Icon;
    public Image BackgroundIcon;
    public Text Name;
    public Text Effect;
    public Text Price;
    public Text Equip;

    public Color LockedColor;

    [HideInInspector]
    public ItemData Data;

    private Animator _animator;
    private bool _isequiped;
    /// <summary>
    /// Also works as a lock: SetItem sets it for any item that is not unlocked, so such cards never
    /// start a click.
    /// </summary>
    private bool _clicked;

    /// <summary>
    /// Reapplies the equipped or normal look each time the card becomes active, such as when
    /// SetState switches its tab back on.
    /// </summary>
    private void OnEnable()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        if (_isequiped)
        {
            Equip.gameObject.SetActive(true);
            Price.gameObject.SetActive(false);
            _animator.Play("itemlist equipped");
        }
        else
        {
            Equip.gameObject.SetActive(false);
            // A locked item keeps its price hidden, as SetItem left it.
            Price.gameObject.SetActive(Data.Status == ItemStatus.Unlocked);
            Price.text = "$" + Data.Price;
            _animator.Play("normal");
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();

        // Only unlocked cards are released here; a locked card keeps _clicked set and stays
        // unclickable.
        if (Data.Status == ItemStatus.Unlocked)
        {
            _clicked = false;
        }
    }

    public void SetItem(ItemData data, bool equiped)
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        Data = data;
        _isequiped = equiped;
        _clicked = Data.Status == ItemStatus.Unlocked ? false : true;

        Icon.sprite = Data.Sprite;

        // An equipped item is drawn normally even if its status is locked.
        if (Data.Status == ItemStatus.Locked && !_isequiped)
        {
            Icon.color = Color.black;
            BackgroundIcon.color = LockedColor;
            Name.text = "Locked";
            Effect.text = string.Empty;

            Price.text = string.Empty;
            Price.gameObject.SetActive(false);

            _animator.Play("normal");
        }
        else
        {
            Icon.color = Color.white;
            Name.text = Data.Name;

            // With no buff type, the Effect text is left as it was.
            if (Data.BuffType != AgentStatType.None)
            {
                Effect.text = "+" + Data.BuffAmount;

                switch (Data.BuffType)
                {
                    case AgentStatType.Brain:
                        BackgroundIcon.color = PlayerData.ColorPreset.BrainColor;
                        Effect.text += " Brain";
                        break;
                    case AgentStatType.Charm:
                        BackgroundIcon.color = PlayerData.ColorPreset.CharmColor;
                        Effect.text += " Charm";
                        break;
                    case AgentStatType.Lethality:
                        BackgroundIcon.color = PlayerData.ColorPreset.LethalityColor;
                        Effect.text += " Lethality";
                        break;
                    case AgentStatType.Stealth:
                        BackgroundIcon.color = PlayerData.ColorPreset.StealthColor;
                        Effect.text += " Stealth";
                        break;
                }
            }

            if (_isequiped)
            {
                Equip.gameObject.SetActive(true);
                Price.gameObject.SetActive(false);
                _animator.Play("itemlist equipped");
            }
            else
            {
                Equip.gameObject.SetActive(false);
                Price.gameObject.SetActive(true);
                Price.text = "$" + Data.Price;
                _animator.Play("normal");
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Equipped cards keep their equipped animation and ignore presses.
        if (!_isequiped)
        {
            _animator.Play("itemlist pressed");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_isequiped)
        {
            _animator.Play("normal");
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_isequiped && !_clicked)
        {
            StartCoroutine("click");
        }
    }

    private System.Collections.IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);

        // Set before the dialog opens because DialogBox.SetType reads SelectedData to build its
        // message.
        StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SelectedData = Data;
        _animator.Play("itemlist release");
        yield return new WaitForSeconds(0.26f);
        // Having exactly the price is enough; for example, Money 100 and Price 100 open the buy
        // confirmation.
        if (PlayerData.Money >= Data.Price)
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.BuyConfirmation);
        }
        else
        {
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.InsufficientShop);
        }

        _clicked = false;
    }
}
