/*
 * Switches the shop to this header's tab when it is clicked, but only while the main menu is in
 * its shop state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DialogShopHeader : MonoBehaviour, IPointerClickHandler
{
    public DialogShopState Type;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (StatePlayer.MainMenuManager.State == MainMenuState.DialogShop)
        {
            StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SetState(Type);
        }
    }
}
