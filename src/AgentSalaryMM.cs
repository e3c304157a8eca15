/*
 * Shows salary per week, for example Salary 200 reads "$200/Week".
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentSalaryMM : MonoBehaviour 
{
    public void Set(AgentData data)
    {
        gameObject.GetComponent<Text>().text = "$" + data.Salary + "/Week";
    }
}
