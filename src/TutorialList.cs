/*
 * Plays its TutorialItems in list order, one at a time. For each item it waits until the item is
 * active in the hierarchy, calls SetToTutorMode, polls State every frame until it is Finished,
 * then calls SetToDefaultMode. Data.Status goes to Playing and, after the last item, to Played. An
 * empty list is marked Played at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TutorialList : MonoBehaviour 
{
	public TutorialData Data;
	public List<TutorialItem> Items;
	
	public void Play()
	{
		// Set before the coroutine starts, so a caller reading Status right away already sees
		// Playing.
		Data.Status = TutorialDataStatus.Playing;
		
		StartCoroutine("play");
	}
	
	private IEnumerator play()
	{
		Data.Status = TutorialDataStatus.Playing;
		
		int i = 0;
		
		while(i < Items.Count)
		{
			print("playing tutor item: " + i);
			while(!Items[i].gameObject.activeInHierarchy)
			{
				yield return new WaitForEndOfFrame();
			}
			Items[i].SetToTutorMode();
			
			while(Items[i].State != TutorialItemState.Finished)
			{
				yield return new WaitForEndOfFrame();
			}
			
			Items[i].SetToDefaultMode();
			print("just finished tutor item: " + i);
			
			i += 1;
		}
		
		Data.Status = TutorialDataStatus.Played;
	}
}
