/*
 * Returns one random first or last name from PlayerData's name lists, with the list chosen by
 * RandomSource.
 */
using UnityEngine;
using System.Collections.Generic;

public class DBStringRandomizer : StringRandomizer {
	public DBStringType RandomSource;
	public override string GetStringValue () {
		string val = string.Empty;
		List<string> list = new List<string>();
		
		switch(this.RandomSource){
		case DBStringType.FromMaleDatabase:
			list = PlayerData.NameList.MaleFirstNames;
			break;
		case DBStringType.FromFemaleDatabase:
			list = PlayerData.NameList.FemaleFirstNames;
			break;
		case DBStringType.FromLastName:
			list = PlayerData.NameList.LastNames;
			break;
		}
		
		// An empty list gives the empty string. The int Random.Range excludes its upper bound, so
		// the index always falls inside the list.
		if(list.Count > 0){
			val = list[Random.Range(0, list.Count)];
		}
		
		return val;
	}
}
