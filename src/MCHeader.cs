/*
 * Sets the header to the success or failure text, plays its animation, and clears IsPlaying after
 * 0.6 s so DialogMissionComplete can move on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MCHeader : MonoBehaviour {

	public bool IsPlaying = false;

	public Text Header;

	private Animator _animator;

	public void Show() {
		IsPlaying = true;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		Header.text = (StatePlayer.BattleReport.IsMissionSucceed ? "MISSION COMPLETE" : "MISSION FAILED"); 
		gameObject.SetActive(true);
		StartCoroutine("show");
	}
	
	private IEnumerator show() {
		_animator.Play("header show");
		yield return new WaitForSeconds(0.6f);
		IsPlaying = false;
	}
}
