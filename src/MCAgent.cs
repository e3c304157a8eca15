/*
 * Shows each agent's experience result from the battle report one row at a time, then writes the
 * results into the player's agent list. Each report entry's Order indexes PlayerData.PlayerAgent.
 * AgentNames must hold at least as many rows as the report has entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCAgent : MonoBehaviour {
	
	public bool IsPlaying = false;
	public List<MCAgentName> AgentNames;
	
	private Animator _animator;
	private bool _isapplied = false;
	
	public void Show() {
		IsPlaying = true;
		if (_animator == null) {
			_animator = GetComponent<Animator>();
		}
		gameObject.SetActive(true);
		_isapplied = false;
		foreach (var item in AgentNames) {
			item.gameObject.SetActive(false);
		}
		StartCoroutine("show");
	}
	
	private IEnumerator show() {
		
		IsPlaying = true;
		
		_animator.Play("agents show");
		//agents
		for (int i = 0; i < StatePlayer.BattleReport.AgentTotalExp.Count; i++) {
			AgentNames[i].SetAgent(StatePlayer.BattleReport.AgentTotalExp[i]);
			while (AgentNames[i].IsPlaying) {
				yield return new WaitForEndOfFrame();
			}
		}
		// Runs only after every row has animated, because the rows compare against each agent's
		// old Exp.
		applyValue();
		
		IsPlaying = false;
	}
	
	private void applyValue() {
		if (!_isapplied) {
			_isapplied = true;
			
			// Dead agents are copied out first and removed in a second pass, since removing by
			// index inside the first loop would shift the Order indexes of later entries. Removal
			// matches complete name and Exp and takes the first match.
			List<AgentData> deadlist = new List<AgentData>();
			foreach (var item in StatePlayer.BattleReport.AgentTotalExp) {
				if (item.TotalExp < 0) {
					deadlist.Add(PlayerData.PlayerAgent[item.Order].Clone());
				}
				else {
					PlayerData.PlayerAgent[item.Order].Exp = item.TotalExp;
				}
			}
			
			foreach (var item in deadlist) {
				for (int i = 0; i < PlayerData.PlayerAgent.Count; i++) {
					if ((item.GetCompleteName() == PlayerData.PlayerAgent[i].GetCompleteName()) &&
					    (item.Exp == PlayerData.PlayerAgent[i].Exp)) {
						PlayerData.PlayerAgent.RemoveAt(i);
						break;
					}
				}
			}

		}
	}
	
	
	public void Skip() {
		
		StopAllCoroutines();
		IsPlaying = false;
		for (int i = 0; i < StatePlayer.BattleReport.AgentTotalExp.Count; i++) {
			AgentNames[i].SetAgent(StatePlayer.BattleReport.AgentTotalExp[i]);
			AgentNames[i].Skip();
		}
		applyValue();
	}
}
