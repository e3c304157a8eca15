/*
 * Shows one help topic at a time. Items and Contents are parallel lists indexed by order, and the
 * selected content becomes the scroll view's content. Enabling selects the first topic.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HelpMenu : MonoBehaviour
{
    public ScrollRect Scroll;
    public List<HelpItem> Items;
    public List<RectTransform> Contents;

    /// <summary>
    /// -1 means nothing is selected yet. The value is kept across disable, so re-enabling with
    /// topic 0 already selected changes nothing.
    /// </summary>
    int _selectedorder = -1;

    void OnEnable()
    {
        SelectItem(0);
    }

    public void SelectItem(int order)
    {
        if(order >= 0 && order < Items.Count)
        {
            if(order != _selectedorder)
            {
                bool replace = false;

                if(_selectedorder >= 0 && _selectedorder < Items.Count)
                {
                    Items[_selectedorder].SetImage(false);
                    Contents[_selectedorder].gameObject.SetActive(false);
                    replace = true;
                }

                _selectedorder = order;

                // The new content scrolls back to the top only when it replaces an earlier topic;
                // the first selection keeps its position.
                if(replace)
                {
                    Vector2 pos = Contents[_selectedorder].anchoredPosition;
                    pos.y = 0.0f;
                    Contents[_selectedorder].anchoredPosition = pos;
                }
                Items[_selectedorder].SetImage(true);
                Contents[_selectedorder].gameObject.SetActive(true);

                Scroll.content = Contents[_selectedorder];
            }
        }
    }
}
