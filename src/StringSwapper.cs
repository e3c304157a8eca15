/*
 * Serializable tag with a raw text list that is split into names on first use and kept until the
 * list is emptied.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StringSwapper{
	public string Tag;
	public string RawList;

	List<string> _vals = new List<string>();
	public List<string> NameList {
		get{
			if(_vals == null || _vals.Count <= 0){
				_vals = getParsedName();
			}
			return _vals;
		}
	}

	List<string> getParsedName(){
		List<string> list = new List<string>();
		// Splits on Environment.NewLine and drops empty entries, so "a", "" and "b" on separate
		// lines give two names.
		string[] names = RawList.Split(new string[]{ System.Environment.NewLine }, System.StringSplitOptions.None);
		foreach(string s in names){
			if(s != null && s != string.Empty){
				list.Add(s);
			}
		}
		return list;
	}

}
