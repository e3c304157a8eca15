/*
 * Pairs a tag string with a destination string; both start empty.
 */
using UnityEngine;

public class SpecialTag{
	public string Tag { get; set; }
	public string Destination { get; set; }

	public SpecialTag(){
		this.Tag = string.Empty;
		this.Destination = string.Empty;
	}
}
