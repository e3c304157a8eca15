/*
 * Shows one branch option as a button whose icon and color come from the stat it tests, and on tap
 * passes that option to the mission manager. Calling Set with null clears and hides the button, so
 * a fixed set of buttons can show fewer choices. The button and icon images are looked up on the
 * first Set and then cached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class ButtonChoice : MonoBehaviour, IPointerClickHandler
{
    public Text Caption;

    public SplitNodeIII Option { get; private set; }
    private Image _imagebutton;
    private Image _imageicon;
    
    public void Set(SplitNodeIII option)
    {
        Set(option, 0);
    }

    public void Set(SplitNodeIII option, int probability)
    {
        initImage();

        if (option == null)
        {
            Option = null;
            Caption.text = string.Empty;
            gameObject.SetActive(false);
        }
        else
        {
            // Set appearance
            switch (option.TargetStat)
            {
                // The icon and the button body both take the stat's color. A stat not listed here
                // keeps the sprite and colors left by the previous option.
                case AgentStatType.Stealth:
                    _imageicon.sprite = PlayerData.ColorPreset.StealthSprite;
                    _imageicon.color = PlayerData.ColorPreset.StealthColor;
                    _imagebutton.color = PlayerData.ColorPreset.StealthColor;
                    break;
                case AgentStatType.Brain:
                    _imageicon.sprite = PlayerData.ColorPreset.BrainSprite;
                    _imageicon.color = PlayerData.ColorPreset.BrainColor;
                    _imagebutton.color = PlayerData.ColorPreset.BrainColor;
                    break;
                case AgentStatType.Charm:
                    _imageicon.sprite = PlayerData.ColorPreset.CharmSprite;
                    _imageicon.color = PlayerData.ColorPreset.CharmColor;
                    _imagebutton.color = PlayerData.ColorPreset.CharmColor;
                    break;
                case AgentStatType.Lethality:
                    _imageicon.sprite = PlayerData.ColorPreset.LethalitySprite;
                    _imageicon.color = PlayerData.ColorPreset.LethalityColor;
                    _imagebutton.color = PlayerData.ColorPreset.LethalityColor;
                    break;
                default:
                    break;
            }

            Option = option;
            Caption.text = Option.Caption;
            gameObject.SetActive(true);
        }
    }

    private void initImage()
    {
        if (_imagebutton == null)
        {
            _imagebutton = GetComponent<Image>();
        }

        if (_imageicon == null)
        {
            // Expects a child named Skill that holds the icon Image.
            _imageicon = transform.FindChild("Skill").GetComponent<Image>();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // UI
        StopCoroutine("click");
        // Restarting drops a pending click, so two taps within 0.175 s send the option only once.
        StartCoroutine("click");
    }

    private IEnumerator click()
    {
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.175f);

        // Sends whichever option the most recent Set stored.
        StatePlayer.MissionManager.CheckSplitNode(Option);
    }
}
