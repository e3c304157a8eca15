/*
 * One row in the funder list, showing name, weekly funding and an affection bar. Press and release
 * animations follow the pointer. A click counts only if the row moved at most one world unit
 * vertically since the press, so dragging the list does not open it. A counted click passes the
 * list's current data to the details menu, selects this funder there and switches to the details
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class FunderListItem:MonoBehaviour,IPointerDownHandler,IPointerClickHandler,IPointerUpHandler {
	/// <summary>
	/// The largest vertical world-space movement allowed between pointer down and click for the
	/// click to count.
	/// </summary>
	private const float _miny = 1f;

	public Text NameText, FundingText;
	public FunderAffectionBar BarFunder;
	public FunderData Data;

	Animator _animator;
	float _starty;
	bool _clicked;

	void Awake () {
		_animator = GetComponent<Animator> ();
	}
	public void SetData (FunderData data) {
		this.Data = data;
		NameText.text = string.Empty + data.Name;
		FundingText.text = "$" + FunderUtility.GetFunderMoney (this.Data) + "/Week";
		BarFunder.Set (data);
	}
	public void OnPointerUp (PointerEventData eventData) {
		_animator.Play ("normal");
	}
	public void OnPointerDown (PointerEventData eventData) {
		_starty = transform.position.y;
		_animator.Play ("pressed");
	}
	public void OnPointerClick (PointerEventData eventData) {
		// Pressed at y=3.2 and clicked at y=3.9 gives 0.7, which is accepted; clicked at y=4.5
		// gives 1.3, which is ignored.
		float disty = Mathf.Abs (transform.position.y - _starty);
		if (!_clicked && disty <= _miny) {
			StartCoroutine ("click");
		}
	}
	IEnumerator click () {
		_clicked = true;
		StatePlayer.MusicManager.PlaySFX (SFXType.Button);
		_animator.Play ("release");
		yield return new WaitForSeconds (0.26f);
		List<FunderData> data = new List<FunderData> ();
		int selectedorder = -1;
		// Passes every row's data in list order so Next and Prev in the details follow the list's
		// current sort; selectedorder stays -1 if no row has this ID.
		for (int i = 0; i < StatePlayer.MainMenuManager.FunderMenu.MenuList.Items.Count; i++) {
			FunderData tdata = StatePlayer.MainMenuManager.FunderMenu.MenuList.Items [i].Data;
			data.Add (tdata);
			if (tdata.ID == Data.ID) {
				selectedorder = i;
			}
		}
		StatePlayer.MainMenuManager.FunderMenu.MenuDetails.SetData (data);
		StatePlayer.MainMenuManager.FunderMenu.MenuDetails.SelectFunder (selectedorder);
		StatePlayer.MainMenuManager.ShowFunderMenu (FunderMenuState.Details);
		_clicked = false;
	}
}
