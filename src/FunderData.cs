/*
 * Serializable record of one funder: identity, lock status, current affection, four affection
 * thresholds with their rewards, and dialog lines for rising or falling affection. Clone builds
 * new threshold objects and new dialog lists, so later edits to the copy's lists don't touch the
 * source; Picture is shared. The dialog getters pick a random line and fill its affection
 * placeholders from the tier FunderUtility reports for this funder.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FunderData {
	public int ID = -1, MoneyPerAffection = 1;
	
	[HideInInspector]
	public string Name = string.Empty;
	public FunderStatus Status;
	public int Affection;
	
	[HideInInspector]
	public string Description;
	
	[HideInInspector]
	public Sprite Picture;
	public FunderAffectionPoint NeutralPoint, AcquaintancePoint, AssociatePoint, AllyPoint;
	
	[HideInInspector]
	public List<string> AffectionUpDialogs, AffectionDownDialogs;
	
	/// <summary>
	/// Every reference field is filled, so a new instance never has null thresholds or dialog
	/// lists. Clone and getRandomizeDialog depend on this.
	/// </summary>
	public FunderData(){
		this.ID = -1;
		this.Name = string.Empty;
		this.Status = FunderStatus.Locked;
		this.Affection = 0;
		this.MoneyPerAffection = 1;
		this.Description = string.Empty;
		this.Picture = null;
		this.NeutralPoint = new FunderAffectionPoint();
		this.AcquaintancePoint = new FunderAffectionPoint();
		this.AssociatePoint = new FunderAffectionPoint();
		this.AllyPoint = new FunderAffectionPoint();
		this.AffectionUpDialogs = new List<string>();
		this.AffectionDownDialogs = new List<string>();
	}
	
	public FunderData Clone(){
		FunderData data = new FunderData();
		data.ID = this.ID;
		data.Name = this.Name;
		data.Status = this.Status;
		data.Affection = this.Affection;
		data.MoneyPerAffection = this.MoneyPerAffection;
		data.Description = this.Description;
		data.Picture = this.Picture;
		data.NeutralPoint = this.NeutralPoint.Clone();
		data.AcquaintancePoint = this.AcquaintancePoint.Clone();
		data.AssociatePoint = this.AssociatePoint.Clone();
		data.AllyPoint = this.AllyPoint.Clone();
		data.AffectionUpDialogs = new List<string>();
		foreach(string up in this.AffectionUpDialogs){
			data.AffectionUpDialogs.Add(up);
		}
		data.AffectionDownDialogs = new List<string>();
		foreach(string down in this.AffectionDownDialogs){
			data.AffectionDownDialogs.Add(down);
		}
		return data;
	}

	public string GetRandomizedAffectionUpDialog(){
		return this.getRandomizeDialog(true);
	}

	public string GetRandomizedAffectionDownDialog(){
		return this.getRandomizeDialog(false);
	}

	private string getRandomizeDialog(bool isUp){
		string text = string.Empty;
		List<string> usedList;

		if(isUp){
			usedList = this.AffectionUpDialogs;
		} else {
			usedList = this.AffectionDownDialogs;
		}

		// An empty list returns the empty string and the tier is never looked up.
		if(usedList.Count > 0){
			text = usedList[Random.Range(0, usedList.Count)];
			FunderAffectionType status = FunderUtility.GetFunderAffectionStatus(this);
			string cur = string.Empty; string prev = string.Empty;
			// [prev_affection] names the tier the funder came from: the one below when rising and
			// the one above when falling. It stays empty for a rising line at Neutral or a falling
			// line at Ally. For example, a falling line at ACQUAINTANCE gets cur "Acquaintance"
			// and prev "Associate".
			switch(status){
			case FunderAffectionType.NEUTRAL:
				cur = "Neutral";
				if(!isUp){
					prev = "Acquaintance";
				}
				break;
			case FunderAffectionType.ACQUAINTANCE:
				cur = "Acquaintance";
				if(isUp){
					prev = "Neutral";
				} else {
					prev = "Associate";
				}
				break;
			case FunderAffectionType.ASSOCIATE:
				cur = "Associate";
				if(isUp){
					prev = "Acquaintance";
				} else {
					prev = "Ally";
				}
				break;
			case FunderAffectionType.ALLY:
				cur = "Ally";
				if(isUp){
					prev = "Associate";
				}
				break;
			}
			
			text = text.Replace("[cur_affection]", cur);
			text = text.Replace("[prev_affection]", prev);
		}
		return text;
	}
}
