/*
 * Asset listing funder behaviours and turning each into a data record with its object name,
 * description, picture and dialog texts.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunderList : ScriptableObject
{
    public List<FunderBehaviour> Funders;

    public List<FunderData> GetFunderData()
    {
        List<FunderData> result = new List<FunderData>();

        foreach (FunderBehaviour f in Funders) 
        {
            FunderData data = f.Data.Clone();
            data.Name = f.name;
            data.Description = f.Description;
            // Each funder object needs a SpriteRenderer; without one GetComponent returns null and
            // this access throws.
            data.Picture = f.GetComponent<SpriteRenderer>().sprite;

            // Dialog texts are appended, so they add to whatever the cloned data's lists already
            // hold.
            foreach(TextAsset t in f.AffectionUpDialogs)
            {
                data.AffectionUpDialogs.Add(t.text);
            }

            foreach (TextAsset t in f.AffectionDownDialogs)
            {
                data.AffectionDownDialogs.Add(t.text);
            }

            result.Add(data); 
        }

        return result;
    }
}
