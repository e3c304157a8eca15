/*
 * Builds the achievement list the first time it is enabled by cloning TItem once per achievement
 * under ItemParent. On later enables it refreshes the existing rows in place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementMenu : MonoBehaviour
{
    public AchievementItem TItem;
    public RectTransform ItemParent;

    public List<AchievementItem> Items;

    void OnEnable()
    {
        if (Items.Count <= 0)
        {
            GenerateItems();
        }
        else
        {
            SetItems();
        }
    }

    public void GenerateItems()
    {
        foreach (AchievementData ad in PlayerData.AchievementManager.Achievements)
        {
            AchievementItem item = Instantiate<AchievementItem>(TItem);
            item.transform.SetParent(ItemParent);
            // SetParent keeps the world scale by default, so the local scale is reset to one after
            // reparenting.
            item.transform.localScale = Vector2.one;
            item.Set(ad);
            Items.Add(item);
        }
    }

    public void SetItems()
    {
        // Items[i] is paired with Achievements[i]. The achievement count must not exceed the row
        // count built earlier, or the indexing throws.
        for (int i = 0; i < PlayerData.AchievementManager.Achievements.Count; i++)
        {
            Items[i].Set(PlayerData.AchievementManager.Achievements[i]);
        }
    }
}
