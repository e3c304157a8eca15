/*
 * Editor-filled asset holding the list of agency level definitions.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgencyData : ScriptableObject
{
    public List<AgencyLevel> AgencyLevels;


}
