/*
 * Clicking the dimming layer closes the credits, but only in the Credit state. A fixed 0.3 second
 * wait keeps repeat clicks ignored while it closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class FrontDimObj : MonoBehaviour, IPointerClickHandler
{
	bool _clicked;
	
	void OnDisable()
	{
		_clicked = false;
		StopAllCoroutines();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if(!_clicked)
		{
			if(StatePlayer.FrontManager.State == FrontMenuState.Credit)
			{
				_clicked = true;
				StartCoroutine("closeecredit");
			}
		}
	}
	
	IEnumerator closeecredit()
	{
		_clicked = true;
		
		StatePlayer.FrontManager.CommandBack();
		
		yield return new WaitForSeconds(0.3f);
		
		_clicked = false;
	}
}
