/*
 * Loops a decorative animation while enabled, alternating the "circle spawn" and "circle despawn"
 * clips with randomized waits; disabling stops the loop and enabling starts it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CircleDecor:MonoBehaviour {
	public float ActiveInterval = 15f,DeactiveInterval = 15f;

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
			// With ActiveInterval 15 the wait is a random 7.5 to 22.5 seconds plus 0.33, so 7.83
			// to 22.83.
			float tempinterval = Random.Range (ActiveInterval * 0.5f, ActiveInterval * 1.5f) + 0.33f;
			_animator.Play ("circle spawn");
			yield return new WaitForSeconds (tempinterval);
			tempinterval = Random.Range (DeactiveInterval * 0.5f, DeactiveInterval * 1.5f) + 0.17f;
			_animator.Play ("circle despawn");
			yield return new WaitForSeconds (tempinterval);
		}
	}
}
