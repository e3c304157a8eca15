/*
 * Copies Layer and Sort onto the Renderer of the same object as its sorting layer and order.
 * ExecuteInEditMode makes Start, and so the copy, run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleSort : MonoBehaviour {
	public string Layer = "Default";
	public int Sort = 0;
	
	private Renderer _renderer;
	
	// Use this for initialization
	void Start () {
		_renderer = GetComponent<Renderer> ();
		updateRenderer ();
	}
	
	void updateRenderer () {
		// Without a Renderer, nothing is changed.
		if (_renderer != null) {
			_renderer.sortingLayerName = Layer;
			_renderer.sortingOrder = Sort;
		}
	}
}
