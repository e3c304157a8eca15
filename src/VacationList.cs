/*
 * Asset listing vacation behaviours and turning each into a data record named after its object and
 * carrying its sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class VacationList : ScriptableObject
{
    public List<VacationBehaviour> Vacations;

    public List<VacationData> GetVacationData()
    {
        List<VacationData> result = new List<VacationData>();

        foreach (VacationBehaviour v in Vacations) 
        {
            VacationData data       = v.Data.Clone();
            data.Name               = v.name;
            // Each vacation object needs a SpriteRenderer, or this lookup yields null and the
            // access throws.
            data.Sprite             = v.GetComponent<SpriteRenderer>().sprite;
            result.Add(data);
            
        }

        return result;
    }
}
