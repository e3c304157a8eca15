/*
 * Editor-filled asset holding the list of achievement data entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementList : ScriptableObject
{
    public List<AchievementData> Data;

}
