/*
 * Shows the agent's FullName in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentNameMM : MonoBehaviour 
{
    public void Set(AgentData data)
    {
        gameObject.GetComponent<Text>().text = data.FullName;
    }
}
