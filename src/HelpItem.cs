/*
 * A help topic entry: clicking it asks the help menu to select its ID, and the menu toggles this
 * Image to mark the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HelpItem : MonoBehaviour, IPointerClickHandler
{
    public int ID;

    Image _image;

    void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        StatePlayer.FrontManager.Help.SelectItem(ID);
    }

    public void SetImage(bool enable)
    {
        _image.enabled = enable;
    }
}
