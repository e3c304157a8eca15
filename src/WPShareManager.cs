using UnityEngine;

/// <summary>
/// Empty placeholder component; it adds no behaviour.
/// </summary>
public class WPShareManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
