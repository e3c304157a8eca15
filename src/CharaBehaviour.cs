using UnityEngine;

/// <summary>
/// A speaker in the speech dialogs; Name is matched against the [Name] tags of the dialog texts.
/// </summary>
public class CharaBehaviour : MonoBehaviour {
	public string Name;
	public Sprite Potrait;
}
