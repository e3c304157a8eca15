using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The agent figure on screen. Set draws it from the gender's part prefabs in
/// PlayerData.AgentCustomization, coloured from PlayerData.ColorPreset by the agent's appearance
/// ids; this object's own Image, if any, is the face and takes the skin colour. State is Null
/// while no agent is set, goes None while the die animation runs and settles to Die; every living
/// state is above Die.
/// </summary>
public class AgentBehaviour : MonoBehaviour {
	public AgentState State = AgentState.Null;

	public AgentData Data { get; private set; }

	List<Transform> _parts = new List<Transform>();

	/// <summary>
	/// Null clears the figure and leaves the slot empty.
	/// </summary>
	public void Set(AgentData data){
		StopAllCoroutines();
		clear();
		Data = data;
		if(Data == null){
			State = AgentState.Null;
			return;
		}

		AgentCustomization parts = PlayerData.AgentCustomization;
		ColorPreset colors = PlayerData.ColorPreset;
		Color hair = getColor(colors.HairColors, Data.Custom.HairColorID);
		if(Data.Gender == AgentGender.Male){
			addPart(parts.MaleHair, Data.Custom.HairID, hair);
			addPart(parts.MaleBrow, Data.Custom.BrowID, hair);
			addPart(parts.MaleEyes, Data.Custom.EyesID, Color.white);
			addPart(parts.MaleBeard, Data.Custom.BeardID, hair);
			addPart(parts.MaleDetails, Data.Custom.DetailsID, Color.white);
		} else {
			addPart(parts.FemaleHair, Data.Custom.HairID, hair);
			addPart(parts.FemaleBrow, Data.Custom.BrowID, hair);
			addPart(parts.FemaleEyes, Data.Custom.EyesID, Color.white);
			addPart(parts.FemaleLips, Data.Custom.BeardID, getColor(colors.LipsColors, Data.Custom.LipsColorID));
			addPart(parts.FemaleDetails, Data.Custom.DetailsID, Color.white);
		}
		Image face = GetComponent<Image>();
		if(face != null){
			face.color = getColor(colors.SkinColors, Data.Custom.SkinColorID);
			face.enabled = true;
		}
		State = AgentState.Idle;
	}

	/// <summary>
	/// Only a living agent reacts; an empty, dying or dead one ignores events.
	/// </summary>
	public void PlayEvent(EventTypeIII eventType){
		if(State <= AgentState.Die){
			return;
		}
		switch(eventType){
		case EventTypeIII.Idle:
			State = AgentState.Idle;
			break;
		case EventTypeIII.Walk:
			State = AgentState.Walk;
			break;
		case EventTypeIII.Die:
			StopAllCoroutines();
			StartCoroutine("die");
			break;
		}
	}

	IEnumerator die(){
		State = AgentState.None;
		yield return new WaitForSeconds(1.2f);
		clear();
		State = AgentState.Die;
		// The figure leaves the scene, so the team's stats no longer count this agent.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Removes the drawn parts and hides the face; Data is kept.
	/// </summary>
	void clear(){
		foreach(Transform part in _parts){
			if(part != null){
				Destroy(part.gameObject);
			}
		}
		_parts.Clear();
		Image face = GetComponent<Image>();
		if(face != null){
			face.enabled = false;
		}
	}

	/// <summary>
	/// Ids outside the list draw nothing. The part keeps the offset it has in its prefab.
	/// </summary>
	void addPart(List<Transform> prefabs, int id, Color color){
		if(id < 0 || id >= prefabs.Count || prefabs[id] == null){
			return;
		}
		Transform part = Instantiate(prefabs[id]);
		Vector3 offset = part.localPosition;
		part.SetParent(transform);
		part.localPosition = offset;
		Image image = part.GetComponent<Image>();
		if(image != null){
			image.color = color;
		}
		_parts.Add(part);
	}

	Color getColor(List<Color> colors, int id){
		return (id >= 0 && id < colors.Count) ? colors[id] : Color.white;
	}
}
