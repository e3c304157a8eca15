using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base step. TutorialList starts it and polls State until it becomes Finished.
/// </summary>
public class TutorialItem : MonoBehaviour 
{
	public TutorialItemState State;
	public float StartInterval = 1f;

	//set tutorial item to start tutorial
	public virtual void SetToTutorMode()
	{
		
	}
	
	//set tutorial item to finished tutorial
	public virtual void SetToDefaultMode()
	{
		
	}
}
