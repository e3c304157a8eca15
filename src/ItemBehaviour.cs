/*
 * Scene component carrying one item's data.
 */
using UnityEngine;

public class ItemBehaviour : MonoBehaviour {
	
	public ItemData Data;
}
