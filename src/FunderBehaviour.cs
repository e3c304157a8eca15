/*
 * Scene component holding a funder's data, description and affection dialog assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunderBehaviour : MonoBehaviour {
	public FunderData Data;

	[HideInInspector]
	public string Description;
	public List<TextAsset> AffectionUpDialogs, AffectionDownDialogs;

}
