/*
 * Runs the same spawn/despawn loop as the circle decor, driving the "dat" clips on this object's
 * Animator with waits randomized around the two intervals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DatDecor:MonoBehaviour {
	public float ActiveInterval = 2f,DeactiveInterval = 2f;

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
			// With the default 2 this waits 1 to 3 seconds plus 1, so 2 to 4 seconds.
			float tempinterval = Random.Range (ActiveInterval * 0.5f, ActiveInterval * 1.5f) + 1f;
			_animator.Play ("dat spawn");
			yield return new WaitForSeconds (tempinterval);
			// The despawn wait is 1 to 3 seconds plus 1.2, so 2.2 to 4.2 seconds.
			tempinterval = Random.Range (DeactiveInterval * 0.5f, DeactiveInterval * 1.5f) + 1.2f;
			_animator.Play ("dat despawn");
			yield return new WaitForSeconds (tempinterval);
		}
	}
}
