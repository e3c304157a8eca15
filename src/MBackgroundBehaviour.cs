using UnityEngine;
using UnityEngine.UI;

//
// This script will handle the process of changing backgrounds in Mission Scene.
// There is basicaly two background that will be change in/out periodically.
//

public class MBackgroundBehaviour : MonoBehaviour
{
	private Animator _animator;

	void Awake()
	{
		_animator 					= transform.GetComponent<Animator>();
	}
	
	#region Public Methods
	public void SetBackground(Sprite background)
	{
		// Every active child Image gets the same sprite, so whichever one the animator shows, the
		// scene matches.
		Image[] bgs 				= transform.GetComponentsInChildren<Image>();
		
		foreach(Image bg in bgs)
		{
			bg.sprite 				= background;
		}
	}

	public void Play()
	{
		// Awake must have run first, or _animator is still unset.
		_animator.enabled 			= true;
	}

	public void Stop()
	{
		_animator.enabled 			= false;
	}
	#endregion
}
