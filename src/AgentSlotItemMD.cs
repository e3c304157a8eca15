using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This class will represent the class that poins to each of the available agent of the missin
/// Most of the agent fill on each of the mission will based one this behaviour
/// </summary>
public class AgentSlotItemMD : MonoBehaviour, IPointerClickHandler
{
    public AgentBehaviour AgentObj;
    public Image PlusImg;
    private bool _clicked;

    public int SlotID = -1;
    public int AgentOrder = -2;


    /// <summary>
    /// Stopping coroutines leaves the click flag set, so it is cleared here; otherwise a slot
    /// disabled mid-click would ignore every later tap.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        _clicked = false;
    }

    /// <summary>
    /// Set the attribute of the agent
    /// </summary>
    /// <param name="id">The order of the agent. -1 agent is null -2 = slot isn't available</param>
    public void SetAgent(int id)
    {
        AgentOrder = id;
        if (AgentOrder >= 0 && AgentOrder < PlayerData.PlayerAgent.Count)
        {
            AgentObj.gameObject.SetActive(true);
            AgentObj.Set(PlayerData.PlayerAgent[AgentOrder]);
            PlusImg.gameObject.SetActive(false);
        }
        else
        {
            if (AgentOrder == -2)
            {
                AgentObj.gameObject.SetActive(false);
                PlusImg.gameObject.SetActive(false);
            }
            else if (AgentOrder == -1)
            {
                AgentObj.gameObject.SetActive(false);
                PlusImg.gameObject.SetActive(true);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Slots set to -2 are unavailable and ignore taps, and the flag blocks a second tap while
        // the delay runs.
        if(!_clicked)
            if(AgentOrder > -2)
                StartCoroutine("click");
    }

    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.1f);
        
        // The slot id has to be stored before the list opens, so the list knows which slot to
        // fill.
        StatePlayer.MainMenuManager.MissionMenu.Details.SelectedSlot = this.SlotID;
        StatePlayer.MainMenuManager.OpenAgentMissionList();
        
        _clicked = false;
    }
}
