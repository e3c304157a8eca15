/*
 * Toggles a mission stats window on click and writes the mission manager's four player stat totals
 * into its labels. _clicked blocks further clicks while the 0.26 s show or close animation runs.
 * IsShown flips only once that animation ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class MissionStats : MonoBehaviour, IPointerClickHandler
{
    public bool IsShown;
    public Animator Window;
    public Text LethalityAmt;
    public Text StealthAmt;
    public Text BrainAmt;
    public Text CharmAmt;
    public bool _clicked;

    public void UpdateStats()
    {
        // Concatenating with an empty string turns each number into text.
        LethalityAmt.text = string.Empty + StatePlayer.MissionManager.PlayerLethality;
        StealthAmt.text = string.Empty + StatePlayer.MissionManager.PlayerStealth;
        BrainAmt.text = string.Empty + StatePlayer.MissionManager.PlayerBrain;
        CharmAmt.text = string.Empty + StatePlayer.MissionManager.PlayerCharm;
    }

    // Events
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks during an animation are dropped, not queued.
        if (!_clicked)
        {
            print("n1");
            _clicked = true;
            if (IsShown)
            {
                StartCoroutine("close");
            }
            else
            {
                StartCoroutine("show");
            }
        }
    }

    private IEnumerator show()
    {
        _clicked = true;
        Window.Play("show");
        yield return new WaitForSeconds(0.26f);
        IsShown = true;
        _clicked = false;
    }

    private IEnumerator close()
    {
        _clicked = true;
        Window.Play("close");
        yield return new WaitForSeconds(0.26f);
        IsShown = false;
        _clicked = false;
    }
}
