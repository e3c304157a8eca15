/*
 * Shows the player's agent count and the sum of their salaries, refreshed on enable and on each
 * UpdateText call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalAgentList : MonoBehaviour
{
	public Text TotalAgent;
	public Text TotalSalary;

	void OnEnable()
	{
		UpdateText();
	}

	public void UpdateText()
	{
		int salary = 0;
		foreach (AgentData agent in PlayerData.PlayerAgent)
		{
			salary += agent.Salary;
		}

		TotalAgent.text = string.Empty + PlayerData.PlayerAgent.Count;
		TotalSalary.text = string.Empty + salary;
	}
}
