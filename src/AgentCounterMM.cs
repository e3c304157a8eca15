/*
 * Writes the one-based applicant position and total into the first child's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentCounterMM : MonoBehaviour 
{
    public void SetText(int selected, int max)
    {
        transform.GetChild(0).GetComponent<Text>().text = "AGENT APPLICANTS " + selected + "/" + max;
    }
}
