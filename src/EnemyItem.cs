/*
 * Serializable pairing of an enemy ID with its sprite.
 */
using UnityEngine;

[System.Serializable]
public class EnemyItem{
	public int ID;
	public Sprite Sprite;
}
