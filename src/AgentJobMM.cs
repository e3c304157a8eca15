/*
 * Sets this object's Image sprite to the stat icon for the agent's job: Hitman gets lethality,
 * Swindler charm, Investigator brain and Infiltrator stealth. If the object has no Image, nothing
 * happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentJobMM : MonoBehaviour
{
    public void Set(AgentData data)
    {
        Image image = gameObject.GetComponent<Image>();

        if (image != null)
        {
            switch (data.Job)
            {
                case AgentType.Hitman:
                    image.sprite = PlayerData.ColorPreset.LethalitySprite;
                    break;

                case AgentType.Swindler:
                    image.sprite = PlayerData.ColorPreset.CharmSprite;
                    break;

                case AgentType.Investigator:
                    image.sprite = PlayerData.ColorPreset.BrainSprite;
                    break;

                case AgentType.Infiltrator:
                    image.sprite = PlayerData.ColorPreset.StealthSprite;
                    break;

                // Any other job leaves the current sprite unchanged.
                default:
                    break;
            }
        }
    }
}
