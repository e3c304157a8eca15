/*
 * Editor-filled asset of enemy entries, looked up by enemy type.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyList : ScriptableObject
{
    public List<EnemyItem> Enemies;

    /// <summary>
    /// The enum value is the list index; values outside 0 to 56 yield null.
    /// </summary>
    public Sprite GetEnemySprite(EnemyType enemyType)
    {
        int enemyTypeVal = (int)enemyType;
        if (enemyTypeVal >= 0 && enemyTypeVal <= 56)
        {
            return Enemies[enemyTypeVal].Sprite;
        }
        else 
        {
            return null;
        }
    }
}
