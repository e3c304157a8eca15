/*
 * Moves a UI element onto the tutorial canvas and waits for the player to send an agent. It
 * attaches SendItemTrigger components to agent slots, each pointing back here through ItemSource,
 * and shows an optional dialog. setThisToTutor records the element's root, parent, sibling index
 * and root-relative position and scale. setThisToDefault reads those fields to put the element
 * back, so the two must run in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SendItemTutorial : TutorialItem
{
	public Transform Dialog;
	
	private Transform _defroot;
	private Transform _defparent;
	private int _defsiblingindex;
	private Vector2 _deflocalpos = Vector2.zero;
	private Vector3 _defscale = Vector3.zero;
	
	private List<SendItemTrigger> _triggers = new List<SendItemTrigger>();
	private List<Transform> _triroots = new List<Transform>();
	private List<Transform> _triparents = new List<Transform>();
	private List<int> _trisiblingindex = new List<int>();
	private List<Vector2> _trilocalpos = new List<Vector2>();
	private List<Vector3> _trilocalscale = new List<Vector3>();
	
	/// <summary>
	/// Stops a pending show, resets State to None and forgets the trigger list. The SendItemTrigger
	/// components already added stay on their slots.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
		
		State = TutorialItemState.None;
		_triggers = new List<SendItemTrigger>();
		
		if(Dialog != null)
		{
			Dialog.gameObject.SetActive(false);
		}
	}
	
	//set tutorial item to start tutorial
	public override void SetToTutorMode()
	{
		State = TutorialItemState.None;
		StartCoroutine("show");
	}
	
	//set tutorial item to finished tutorial
	public override void SetToDefaultMode()
	{
		if(Dialog != null)
		{
			Dialog.gameObject.SetActive(false);
		}
		
		setThisToDefault();
		
		State = TutorialItemState.Finished;
	}
	
	/// <summary>
	/// Waits StartInterval, lifts this element onto the tutorial canvas, hooks up triggers and then
	/// enters Waiting. Nothing in this class moves State from Waiting to Finished, and TutorialList
	/// polls State for that.
	/// </summary>
	private IEnumerator show()
	{
		State = TutorialItemState.None;
		
		yield return new WaitForSeconds(StartInterval);
		
		setThisToTutor();
		
		foreach(var item in StatePlayer.MainMenuManager.MissionMenu.Details.AgentSlots)
		{
			// Only slots with AgentOrder above -2 get a trigger.
			if(item.AgentOrder > -2)
			{
				item.gameObject.AddComponent<SendItemTrigger>();
				var temptrigger = item.GetComponent<SendItemTrigger>();
				temptrigger.ItemSource = this;
				_triggers.Add(temptrigger);
			}
		}
		
		if(Dialog != null)
		{
			Dialog.gameObject.SetActive(true);
		}
		
		State = TutorialItemState.Waiting;
	}
	
	/// <summary>
	/// Lifts every agent slot onto the tutorial canvas, using the same save-and-reparent steps as
	/// setThisToTutor, and stores each slot's data at matching list indexes for
	/// setTriggersToDefault.
	/// </summary>
	private void setTriggersToTutor()
	{
		_triggers = new List<SendItemTrigger>();
		_trilocalpos = new List<Vector2>();
		_triparents = new List<Transform>();
		_triroots = new List<Transform>();
		_trisiblingindex = new List<int>();
		
		foreach(var item in StatePlayer.MainMenuManager.MissionMenu.Details.AgentSlots)
		{
			item.gameObject.AddComponent<SendItemTrigger>();
			var trigger = item.GetComponent<SendItemTrigger>();
			trigger.ItemSource = this;
			
			var root = trigger.transform.root;
			var parent = trigger.transform.parent;
			var siblingindex = trigger.transform.GetSiblingIndex();
			
			trigger.transform.SetParent(root);
			
			var pos = (Vector2)trigger.GetComponent<RectTransform>().localPosition;
			var scale = trigger.GetComponent<RectTransform>().localScale;
			
			trigger.transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
			
			trigger.transform.localPosition = pos;
			trigger.transform.localScale = scale;
			
			_triggers.Add(trigger);
			_trilocalpos.Add(pos);
			_trilocalscale.Add(scale);
			_triparents.Add(parent);
			_triroots.Add(root);
			_trisiblingindex.Add(siblingindex);
		}
	}
	
	/// <summary>
	/// Index i in every stored list belongs to the same trigger, so the lists must stay the same
	/// length and order.
	/// </summary>
	private void setTriggersToDefault()
	{
		for(int i=0; i<_triggers.Count; i++)
		{
			_triggers[i].transform.SetParent(_triroots[i]);
			_triggers[i].transform.localPosition = _trilocalpos[i];
			_triggers[i].transform.localScale = _trilocalscale[i];
			_triggers[i].transform.SetParent(_triparents[i]); // still don't know why, but somehow this needs to be executed twice, one has no effect...
			_triggers[i].transform.SetSiblingIndex(_trisiblingindex[i]);
		}
	}
	
	private void setThisToTutor()
	{
		_defroot = transform.root;
		_defparent = transform.parent;
		_defsiblingindex = transform.GetSiblingIndex();
		
		// Reparenting to the root keeps the world position, so the local position and scale read
		// next are expressed relative to the root.
		transform.SetParent(_defroot);
		
		_deflocalpos = (Vector2)GetComponent<RectTransform>().localPosition;
		_defscale = GetComponent<RectTransform>().localScale;
		
		transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
		
		// Overwrites the values SetParent computed, so the element keeps its root-relative
		// placement inside the tutorial canvas.
		transform.localPosition = _deflocalpos;
		transform.localScale = _defscale;
	}
	
	/// <summary>
	/// Requires setThisToTutor to have run first; otherwise the stored parent is null and the
	/// stored scale is the zero default.
	/// </summary>
	private void setThisToDefault()
	{
		transform.SetParent(_defroot);
		transform.localPosition = _deflocalpos;
		transform.localScale = _defscale;
		transform.SetParent(_defparent); // still don't know why, but somehow this needs to be executed twice, one has no effect...
		// Restores the original draw order among the siblings.
		transform.SetSiblingIndex(_defsiblingindex);
	}
}
