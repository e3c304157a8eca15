/*
 * Button in an agent list row that puts its agent into the mission slot selected in mission
 * details and then reopens mission details. The agent is located in the player's agent list by
 * complete name and experience; if that index is already in the selected-agents array, the button
 * reads SELECTED and stays locked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SendButtonAgentList : MonoBehaviour, IPointerClickHandler
{
    public Text Caption;
    public Color ColorEnable;
    public Color ColorDisable;
    Animator _animator;
    AgentData _agent;
    bool _clicked;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void SetData(AgentData agentData)
    {
        _agent = agentData;
        refreshButtonState();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
            StartCoroutine("click");
    }

    IEnumerator click()
    {
        _clicked = true;
        _animator.Play("button_flash");
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.1f);
        // Stores the agent's index in PlayerAgent, or -1 when no entry matches.
        StatePlayer.SelectedAgents[StatePlayer.MainMenuManager.MissionMenu.Details.SelectedSlot]=getAgentID();
        StatePlayer.MainMenuManager.OpenMissionDetails();
        _clicked = false;
    }

    /// <summary>
    /// Returns the first index whose complete name and experience both match _agent, or -1.
    /// </summary>
    int getAgentID()
    {
        int id = -1;
        for (int o = 0; o < PlayerData.PlayerAgent.Count; o++)
        {
            if (PlayerData.PlayerAgent[o].GetCompleteName() == _agent.GetCompleteName() 
                && PlayerData.PlayerAgent[o].Exp == _agent.Exp)
            {
                id = o;
                break;
            }
        }

        return id;
    }

    void refreshButtonState()
    {
        bool isSend = true;
        int val = getAgentID();
        // An agent with no match gives -1, which matches any slot that holds -1.
        foreach (int id in StatePlayer.SelectedAgents)
        {
            if (id == val)
            {
                isSend = false;
                break;
            }
        }

        if (isSend)
        {
            Caption.text = "SEND";
            GetComponent<Image>().color = ColorEnable;
            _clicked = false;
        }
        else
        {
            Caption.text = "SELECTED";
            GetComponent<Image>().color = ColorDisable;
            // _clicked doubles as the lock, so OnPointerClick ignores a selected agent until
            // SetData runs with a different result.
            _clicked = true;
        }
    }
}
