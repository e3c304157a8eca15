/*
 * Serializable record of one vacation. The constructor starts it with ID -1, zero cost, heat and
 * week, and Locked status. Clone copies every field, but the copy shares the same Sprite
 * reference. Name and Sprite are hidden in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class VacationData
{
	public int ID;
	public int Cost;
	public int Heat;
	public int Week;
	public VacationItemStatus Status;

	[HideInInspector] public string Name;
	[HideInInspector] public Sprite Sprite;
	
	public VacationData()
	{
		ID = -1;
		Cost = 0;
		Heat = 0;
		Week = 0;
		Status = VacationItemStatus.Locked;
		Name = string.Empty;
		Sprite = null;
	}
	
	public VacationData Clone()
	{
		return new VacationData
		{
			ID = this.ID,
			Cost = this.Cost,
			Heat = this.Heat,
			Week = this.Week,
			Status = this.Status,
			Name = this.Name,
			Sprite = this.Sprite
		};
	}
}
