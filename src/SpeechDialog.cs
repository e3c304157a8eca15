/*
 * Plays a chain of speech nodes in a dialog box. Show builds the first node from a string through
 * SpeechUtility, lowers the background music and opens with an animation. play then types the
 * node's text one character at a time, and initNextSpeech takes the node's first child as the next
 * node. State moves from Opening to Playing, then to Waiting (NEXT button, resumed by Next) or
 * Finished (OK button). Only Close in the Finished state restores the music and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SpeechDialog:MonoBehaviour {
	public OKButtonSpeech ButtonOK;
	public DialogState State = DialogState.Waiting;
	/// <summary>
	/// Seconds between characters. The loop yields at least one frame per character, so at low
	/// frame rates typing runs at one character per frame.
	/// </summary>
	public float WordInterval = 0.01f;
	/// <summary>
	/// Split in half around hiding the wave after typing ends; 0.5 gives 0.25 s before and 0.25 s
	/// after.
	/// </summary>
	public float BetweenInterval = 0.5f;
	public Animator Wave;
	public Text NameText,DialogText;
	public Image Potrait;

	Animator _animator;
	string _speech = string.Empty;
	SpeechBehaviour _curspeech;

	void Awake () {
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
	}
	void Update () {
		// A mouse release while typing finishes the current node at once. In Opening, Waiting or
		// Finished state the release does nothing here.
		if (Input.GetMouseButtonUp (0) && State == DialogState.Playing) {
			Skip();
		}
	}
	void OnDisable () {
		StopAllCoroutines ();
	}
	public void Show (string speech) {
		State = DialogState.Opening;
		_speech = speech;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		_curspeech = SpeechUtility.GenerateSpeechDialog (_speech);
		ButtonOK.gameObject.SetActive (false);
		Wave.enabled = false;
		NameText.text = _curspeech.Name;
		DialogText.text = string.Empty;
		setPotrait (_curspeech.Potrait);
		gameObject.SetActive (true);
		StatePlayer.MusicManager.SetBGMVolume (MusicManager.BGMTextVolume);
		StartCoroutine ("show");
	}
	IEnumerator show () {
		State = DialogState.Opening;
		_animator.Play ("show");
		yield return new WaitForSeconds (0.35f);
		// Started by name so that Skip can stop it with StopCoroutine("play").
		StartCoroutine ("play");

	}
	IEnumerator play () {
		State = DialogState.Playing;
		StatePlayer.MusicManager.PlaySFX (SFXType.Text);
		NameText.text = _curspeech.Name;
		setPotrait (_curspeech.Potrait);
		Wave.enabled = true;
		Wave.gameObject.SetActive (true);
		ButtonOK.gameObject.SetActive (false);
		string ctext = string.Empty;
		// Adds one character per step, so a 40-character line takes about 0.4 s at the default
		// 0.01 interval.
		for (int i = 0; i < _curspeech.Dialog.Length; i++) {
			ctext += _curspeech.Dialog [i];
			DialogText.text = ctext;
			yield return new WaitForSeconds (WordInterval);
		}
		StatePlayer.MusicManager.StopSFX (SFXType.Text);
		yield return new WaitForSeconds (BetweenInterval * 0.5f);
		Wave.enabled = false;
		Wave.gameObject.SetActive (false);
		yield return new WaitForSeconds (BetweenInterval * 0.5f);
		initNextSpeech ();
	}
	/// <summary>
	/// Does nothing once the chain has ended, because _curspeech is null by then.
	/// </summary>
	public void Next () {
		if (_curspeech != null) {
			StartCoroutine("play");
		}
	}
	/// <summary>
	/// Completes the node in one step and runs the same end-of-node handling as the typing loop,
	/// without the BetweenInterval pauses.
	/// </summary>
	public void Skip () {
		StopCoroutine ("play");
		StatePlayer.MusicManager.StopSFX (SFXType.Text);
		DialogText.text = _curspeech.Dialog;
		Wave.enabled = false;
		Wave.gameObject.SetActive (false);
		initNextSpeech ();
	}
	public void Close () {
		// Close is ignored until the last node has finished.
		if (State == DialogState.Finished) {
			StopAllCoroutines ();
			StatePlayer.MusicManager.SetBGMVolume (MusicManager.BGMDefaultVolume);
			StartCoroutine ("close");
		}
	}
	IEnumerator close () {
		_animator.Play ("close");
		yield return new WaitForSeconds (0.17f);
		gameObject.SetActive (false);
	}
	void initNextSpeech () {
		// Only the first child is followed. A child named "InsertAgencyName" is not shown: it ends
		// the chain and sets StatePlayer.MissionSpeech to a marker string.
		if (_curspeech.transform.childCount > 0) {
			SpeechBehaviour temp = _curspeech.transform.GetChild (0).GetComponent<SpeechBehaviour> ();
			if (temp.Name == "InsertAgencyName") {
				StatePlayer.MissionSpeech = "[InsertAgencyName]";
				_curspeech = null;
				ButtonOK.Caption.text = "OK";
				ButtonOK.gameObject.SetActive (true);
				State = DialogState.Finished;
			} else {
				_curspeech = temp;
				ButtonOK.Caption.text = "NEXT";
				ButtonOK.gameObject.SetActive (true);
				State = DialogState.Waiting;
			}
		} else {
			_curspeech = null;
			ButtonOK.Caption.text = "OK";
			ButtonOK.gameObject.SetActive (true);
			State = DialogState.Finished;
		}
	}
	/// <summary>
	/// A null sprite leaves the portrait as a black image instead of a white one.
	/// </summary>
	void setPotrait (Sprite potrait) {
		Potrait.sprite = potrait;
		if (potrait != null) {
			Potrait.color = Color.white;
		} else {
			Potrait.color = Color.black;
		}
	}
}

public enum DialogState {
	Playing,
	KeepShowing,
	Waiting,
	Finished,
	Opening
}
