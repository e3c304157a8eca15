/*
 * Fills an Image with the agent's progress from the current level's Exp floor toward NextExp. The
 * fill either animates up from empty or is set at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AgentExpMM : MonoBehaviour 
{
    public float Speed = 2f;

    public void Set(AgentData data)
    {
        Set(data, true);
    }

    public void Set(AgentData data, bool playAnimation)
    {
        float lowerbound = AgentUtility.GetAgentExpLowerBound(data.Level);
        // Example: floor 100, NextExp 200 and Exp 150 give 0.5. Agents at or above the level cap
        // show a full bar.
        float destlevel = data.Level >= PlayerData.Settings.AgentLevelCap ? 1f : (data.Exp - lowerbound) / (data.NextExp - lowerbound);
        // Coroutines need an active object, so inactive bars, and callers that ask for no
        // animation, get the value set directly.
        if (gameObject.activeInHierarchy && playAnimation)
        {
            StopCoroutine("play");
            StartCoroutine("play", destlevel);
        }
        else
        {
            setValue(destlevel);
        }
    }

    private IEnumerator play(float destVal)
    {
        if (GetComponent<Image>() != null)
        {
            Image img = GetComponent<Image>();
            float cval = 0f;
            img.fillAmount = cval;
            // The fill rises by Speed per second, clamped so it stops exactly at destVal.
            while (cval < destVal)
            {
                cval = Mathf.Min(cval + this.Speed * Time.deltaTime, destVal);
                img.fillAmount = cval;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
    }

    private void setValue(float destVal)
    {
        Image img = GetComponent<Image>();
        img.fillAmount = destVal;
    }
}
