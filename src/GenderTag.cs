/*
 * Gender placeholder tags paired with their male and female words, plus a shared list of the three
 * pronoun tags that is built on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenderTag {
	public string Tag, MaleValue, FemaleValue;

	public GenderTag(string tag, string maleValue, string femaleValue){
		this.Tag = tag;
		this.MaleValue = maleValue;
		this.FemaleValue = femaleValue;
	}

}

public static class GenderTagList{
	static List<GenderTag> _gtags = null;
	
	public static List<GenderTag> Tags{
		get{
			// The list is rebuilt whenever it is null or empty, so a caller that clears the shared
			// list gets the three tags again on the next access.
			if(_gtags == null || _gtags.Count <= 0){
				_gtags = getGenderTags();
			}
			return _gtags;
		}
	}
	
	static List<GenderTag> getGenderTags(){
		return new List<GenderTag>(new GenderTag[]{
			new GenderTag("[he/she]", "he", "she"),
			new GenderTag("[his/her]", "his", "her"),
			new GenderTag("[him/her]", "him", "her")
		});
	}
}
