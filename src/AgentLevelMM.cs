/*
 * Writes "Level N Job" into this object's Text, for example "Level 3 Hitman".
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentLevelMM : MonoBehaviour
{
    public void Set(AgentData data)
    {
        gameObject.GetComponent<Text>().text = "Level " + data.Level + " " + data.Job;
    }
}
