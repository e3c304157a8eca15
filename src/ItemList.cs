/*
 * Asset listing item behaviours and building data records named after each object and carrying its
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemList : ScriptableObject
{
    public List<ItemBehaviour> Items;

    public List<ItemData> GetItemData()
    {
        List<ItemData> result = new List<ItemData>();

        foreach (ItemBehaviour i in Items) 
        {
            ItemData data       = i.Data.Clone();
            data.Name           = i.name;
            // Each item object needs a SpriteRenderer, or this lookup yields null and the access
            // throws.
            data.Sprite         = i.GetComponent<SpriteRenderer>().sprite;
            result.Add(data);
        }

        return result;
    }
}
