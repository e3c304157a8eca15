/*
 * Drives one enemy portrait. SetEnemy picks or hides its sprite, and PlayEvent runs a die, enter
 * or exit coroutine on the parent Animator after stopping any sequence already running. State is
 * None while an animation plays. It becomes Idle once the enemy has entered, or Null after it dies
 * or exits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyBehaviour : MonoBehaviour {
	public EnemyType Type;
	public EnemyState State = EnemyState.Null;
	public Image EnemySprite;

	Animator _animator;

	#region init and final methods
	// Use this for initialization
	void Awake () {
		// The Animator is taken from the parent object, so this component must sit under an object
		// that has one.
		_animator = transform.parent.GetComponent<Animator>();
	}
	#endregion

	public void SetEnemy(EnemyType enemyType){
		Type = enemyType;
		if(Type == EnemyType.None){
			EnemySprite.gameObject.SetActive(false);
		} else {
			Sprite enemyPic = PlayerData.EnemyList.GetEnemySprite(enemyType);
			// If the enemy list has no sprite for the type, the previous sprite stays and is still
			// shown.
			if(enemyPic != null){
				EnemySprite.sprite = enemyPic;
			}
			EnemySprite.gameObject.SetActive(true);
		}
	}

	public void PlayEvent(EventTypeIII eventType){
		switch(eventType){
		case EventTypeIII.Die:
			// Stopping first keeps an earlier sequence from later overriding State or the sprite's
			// visibility.
			StopAllCoroutines();
			StartCoroutine("die");
			break;
		case EventTypeIII.Enter:
			StopAllCoroutines();
			StartCoroutine("enter");
			break;
		case EventTypeIII.Exit:
			StopAllCoroutines();
			StartCoroutine("exit");
			break;
		}
	}

	IEnumerator die(){
		State = EnemyState.None;
		_animator.Play("enemy die");
		StatePlayer.MusicManager.PlaySFX(SFXType.Fire);
		yield return new WaitForSeconds(.6f);
		// Waits for the whole blink sequence, which ends with the sprite hidden.
		yield return StartCoroutine("fadeoff");
		_animator.Play("empty");
		yield return new WaitForSeconds(.3f);
		State = EnemyState.Null;
	}

	IEnumerator fadeoff(){
		// Six show-and-hide cycles at 0.075 s per step take 6 * 2 * 0.075 = 0.9 s.
		int fadecount = 6;
		float fadeinterval = .075f;
		for(int i = 0; i < fadecount; i++){
			yield return new WaitForSeconds(fadeinterval);
			EnemySprite.gameObject.SetActive(true);
			yield return new WaitForSeconds(fadeinterval);
			EnemySprite.gameObject.SetActive(false);
		}
	}

	IEnumerator enter(){
		State = EnemyState.None;
		EnemySprite.gameObject.SetActive(true);
		_animator.Play("enemy enter", 0, 0f);
		StatePlayer.MusicManager.PlaySFX(SFXType.Enter);
		yield return new WaitForSeconds(.343f);
		State = EnemyState.Idle;
	}

	IEnumerator exit(){
		State = EnemyState.None;
		EnemySprite.gameObject.SetActive(true);
		_animator.Play("enemy exit", 0, 0f);
		StatePlayer.MusicManager.PlaySFX(SFXType.Enter);
		yield return new WaitForSeconds(.333f);
		EnemySprite.gameObject.SetActive(false);
		_animator.Play("empty");
		yield return new WaitForSeconds(.1f);
		State = EnemyState.Null;
	}
}
