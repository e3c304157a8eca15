/*
 * Base randomizer component; subclasses override GetStringValue, which returns null here.
 */
using UnityEngine;

public class StringRandomizer: MonoBehaviour {
	
	public virtual string GetStringValue(){
		return null;
	}
}
