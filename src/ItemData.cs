/*
 * Serializable item record with ID, price, name, sprite, stat buff and lock status. A new item
 * starts locked, with ID -1 and no buff.
 */
using UnityEngine;

[System.Serializable]
public class ItemData{
	public int ID = -1, Price;

	[HideInInspector]
	public string Name = string.Empty;
	
	[HideInInspector]
	public Sprite Sprite;
	public AgentStatType BuffType;
	public int BuffAmount;
	public ItemStatus Status;
	
	public ItemData(){
		this.ID = -1;
		this.Name = string.Empty;
		this.Sprite = null;
		this.Price = 0;
		this.BuffType = AgentStatType.None;
		this.BuffAmount = 0;
		this.Status = ItemStatus.Locked;
	}
	
	/// <summary>
	/// Copies field by field; the new item shares the Sprite reference.
	/// </summary>
	public ItemData Clone(){
		ItemData data = new ItemData();
		data.ID = this.ID;
		data.Name = this.Name;
		data.Sprite = this.Sprite;
		data.Price = this.Price;
		data.BuffType = this.BuffType;
		data.BuffAmount = this.BuffAmount;
		data.Status = this.Status;
		return data;
	}
}
