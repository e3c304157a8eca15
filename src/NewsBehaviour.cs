/*
 * Shows a newspaper with the given headline on one randomly chosen item layout and hides the rest.
 * The click area stays off until the 0.34 s show animation ends, so a click cannot close it
 * mid-animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewsBehaviour : MonoBehaviour {
	public bool IsPlaying = false;

	public NewsArea Area;
	public List<NewsItem> Items;

	private Animator _animator;

	public void Show(string message) {
		IsPlaying = true;
		Area.gameObject.SetActive(false);
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		// The int overload of Random.Range excludes its upper bound, so idx is always a valid
		// index when Items is not empty.
		int idx = Random.Range(0, Items.Count);
		for (int i = 0; i < Items.Count; i++) {
			if (i == idx) {
				Items[i].SetHeadline(message);
				Items[i].gameObject.SetActive(true);
			}
			else Items[i].gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("show");
	}

	private IEnumerator show() {

		IsPlaying = true;
		_animator.Play("show");
		yield return new WaitForSeconds(0.34f);
		Area.gameObject.SetActive(true);
		IsPlaying = false;
	}

	public void Close() {
		IsPlaying = true;
		Area.gameObject.SetActive(false);
		StopAllCoroutines();
		StartCoroutine("close");
	}
	
	/// <summary>
	/// IsPlaying drops just before deactivating, after the 0.25 s hide animation.
	/// </summary>
	private IEnumerator close() {
		IsPlaying = true;
		_animator.Play("hide");
		yield return new WaitForSeconds(0.25f);
		IsPlaying = false;
		gameObject.SetActive(false);
	}
}
