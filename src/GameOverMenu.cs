/*
 * Activates the game-over panel, writes how long the agency survived in weeks and years, and plays
 * the "show" animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour
{
	public Text AgencySurvival;

	private const float _showinterval = 1.25f;

	private Animator _animator;

	void OnDisable()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// The returned 2 seconds is a constant, separate from the 1.25 second _showinterval.
	/// </summary>
	public float Show()
	{
		if(_animator == null)
		{
			_animator = GetComponent<Animator>();
		}

		// Week 3 and Year 2 give "3 Week 2 Year".
		AgencySurvival.text = "" + PlayerData.Week + " Week " + PlayerData.Year + " Year";

		gameObject.SetActive(true);
		StartCoroutine("show");

		return 2f;
	}

	private IEnumerator show()
	{
		_animator.Play("show");
		yield return new WaitForSeconds(_showinterval);
	}
}
