/*
 * Runs the grid decoration loop on this object's Animator, alternating "grid spawn" and "grid
 * despawn" for as long as the object stays active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GridDecor:MonoBehaviour {
	public float ActiveInterval = 5f,DeactiveInterval = 5f;
	Animator _animator;

	void Awake () {
		_animator = GetComponent<Animator> ();
	}
	void OnEnable () {
		StartCoroutine ("play");
	}
	void OnDisable () {
		StopAllCoroutines ();
	}
	IEnumerator play () {
		while (gameObject.activeInHierarchy) {
			// With the default 5, each wait is 2.5 to 7.5 seconds plus 1, so 3.5 to 8.5 seconds.
			float tempinterval = Random.Range (ActiveInterval * 0.5f, ActiveInterval * 1.5f) + 1f;
			_animator.Play ("grid spawn");
			yield return new WaitForSeconds (tempinterval);
			tempinterval = Random.Range (DeactiveInterval * 0.5f, DeactiveInterval * 1.5f) + 1f;
			_animator.Play ("grid despawn");
			yield return new WaitForSeconds (tempinterval);
		}
	}
}
