/*
 * Send button on the agent details screen, used while picking agents for a mission. A click is
 * accepted only while the main menu is in the AgentDetails state. It flashes the button, stores
 * the selected agent's index in PlayerData.PlayerAgent into the mission's current slot of
 * StatePlayer.SelectedAgents, and returns to mission details. RefreshButtonState greys out and
 * locks the button when that agent already sits in any slot, reusing _clicked as the lock.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SendButtonMM : MonoBehaviour, IPointerClickHandler
{
    #region Properties
    public Text Caption;
    public Color ColorEnable;
    public Color ColorDisable;

    Animator _animator;
    bool _clicked;
    #endregion

    #region MonoBehaviour contract
    void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    #endregion

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked && StatePlayer.MainMenuManager.State == MainMenuState.AgentDetails) 
        {
            StartCoroutine("click");
        }
    }
    #endregion

    #region Coroutines
    IEnumerator click()
    {
        _clicked = true;
        _animator.Play("button_flash");
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

        // The slot comes from the mission details view; the stored value is the agent's index in
        // PlayerData.PlayerAgent, or -1 when getAgentID finds no match.
        StatePlayer.SelectedAgents[StatePlayer.MainMenuManager.MissionMenu.Details.SelectedSlot] = getAgentID();
        StatePlayer.MainMenuManager.OpenMissionDetails();

        _clicked = false;
    }

    /// <summary>
    /// Finds the selected agent by complete name and Exp rather than by reference; the first
    /// matching index wins.
    /// </summary>
    int getAgentID()
    {
        int selectedAgentID = -1;
        AgentData tmpData = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();

        for (int i = 0; i < PlayerData.PlayerAgent.Count; i++)
        {
            if (PlayerData.PlayerAgent[i].GetCompleteName() == tmpData.GetCompleteName() && PlayerData.PlayerAgent[i].Exp ==  tmpData.Exp)
            {
                selectedAgentID = i;
                break;
            }
        }

        return selectedAgentID;
    }
    #endregion

    public void RefreshButtonState()
    {
        bool enableButton = true;
        int selectedAgentID = getAgentID();
        foreach(int agentID in StatePlayer.SelectedAgents)
        {
            if(agentID == selectedAgentID)
            {
                enableButton = false;
                break;
            }
        }

        if (enableButton)
        {
            Caption.text = "SEND";
            gameObject.GetComponent<Image>().color = ColorEnable;
            // Clearing _clicked here is what unlocks the button after an agent leaves every slot.
            _clicked = false;
        }
        else
        {
            Caption.text = "SELECTED";
            gameObject.GetComponent<Image>().color = ColorDisable;
            // With _clicked set, OnPointerClick ignores taps while this agent is already chosen.
            _clicked = true;
        }
    }
}
