/*
 * A column header that sorts the funder list by its target when clicked, then flips its own
 * direction so the next click sorts the other way; re-enabling resets it to ascending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class FunderHeader:MonoBehaviour,IPointerClickHandler {
	public FunderListSortingTarget SortingTarget;
	public SortingType SortingType;

	private bool _clicked;

	public Transform Arrow;

	void OnEnable () {
		_clicked = false;
		SortingType = global::SortingType.Ascending;
	}
	public void OnPointerClick (PointerEventData eventData) {
		if (_clicked == false) {
			StartCoroutine ("click");
		}
	}
	IEnumerator click () {
		_clicked = true;
		StatePlayer.MainMenuManager.FunderMenu.MenuList.SortBy (SortingTarget, SortingType);
		// Toggles between the first two SortingType values: 0 becomes 1 and 1 becomes 0.
		SortingType = (SortingType)(((int)SortingType + 1) % 2);
		// The guard holds until the end of the frame, which drops a second click arriving in the
		// same frame.
		yield return new WaitForEndOfFrame ();
		_clicked = false;
	}
}
