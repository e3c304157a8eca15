/*
 * Base component that holds a mission's identity, level, display text, thumbnail, dialog source
 * and rewards. UpdateString rewrites the four text fields in place. It first passes each one
 * through MissionUtility's lowered-case tag step, then puts the player's agency name in place of
 * the agency-name placeholder.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseMission : MonoBehaviour {
	[HideInInspector]
	public string ID = string.Empty;
	
	[HideInInspector]
	public int Level = 1;
	
	[HideInInspector]
	public string MissionName = string.Empty;
	
	[HideInInspector]
	public string MissionSummary = string.Empty;
	
	[HideInInspector]
	public string MissionBrief = string.Empty;
	
	[HideInInspector]
	public string NewsHeadline = string.Empty;
	
	[HideInInspector]
	public Sprite Thumbnail;
	[HideInInspector]
	public TextAsset DialogSource;
	[HideInInspector]
	public List<AgencyReward> Rewards;
	
	public virtual void UpdateString(){
		MissionName = MissionUtility.GetLoweredCaseTagString(this.MissionName);
		MissionSummary = MissionUtility.GetLoweredCaseTagString(this.MissionSummary);
		MissionBrief = MissionUtility.GetLoweredCaseTagString(this.MissionBrief);
		NewsHeadline = MissionUtility.GetLoweredCaseTagString(this.NewsHeadline);

		// The fields are overwritten, so after the first call the placeholder is gone and a later
		// change to the agency name is not picked up by calling this again.
		this.MissionName = this.MissionName.Replace("[agency_name]", PlayerData.AgencyName);
		this.MissionSummary = this.MissionSummary.Replace("[agency_name]", PlayerData.AgencyName);
		this.MissionBrief = this.MissionBrief.Replace("[agency_name]", PlayerData.AgencyName);
		this.NewsHeadline = this.NewsHeadline.Replace("[agency_name]", PlayerData.AgencyName);
		
	}
}
