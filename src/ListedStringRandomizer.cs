/*
 * Returns a random entry from Values, or the empty string when Values is null or empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListedStringRandomizer : StringRandomizer {
	public List<string> Values;
	
	public override string GetStringValue () {
		if(Values != null && Values.Count > 0){
			return Values[Random.Range(0, Values.Count)];
		}
		return string.Empty;
	}
}
