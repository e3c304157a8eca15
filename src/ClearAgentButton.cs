using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Clear all the agent that has been selected
/// </summary>
public class ClearAgentButton : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked;

    /// <summary>
    /// Disabling stops a running click, so its end is done here: the menu state comes back and the
    /// slots are rebuilt.
    /// </summary>
    private void OnDisable()
    {
        if (_clicked)
        {
            StatePlayer.MainMenuManager.State = MainMenuState.MissionMenu;
            StatePlayer.MainMenuManager.MissionMenu.Details.InitAgentSlots();
        }
        _clicked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
            StartCoroutine("click");
    }

    IEnumerator click()
    {
        _clicked = true;

        // The menu state goes to None for the length of the delay and then back to MissionMenu,
        // which keeps other menu actions out while the slots are rebuilt.
        StatePlayer.MainMenuManager.State = MainMenuState.None;
        clearSelectedAgents();

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(StatePlayer.ButtonFlashInterval);

        StatePlayer.MainMenuManager.State = MainMenuState.MissionMenu;
        StatePlayer.MainMenuManager.MissionMenu.Details.InitAgentSlots();

        _clicked = false;
    }

    /// <summary>
    /// Clear up all selected agent on the selected mission
    /// </summary>
    private void clearSelectedAgents()
    {
        // Every slot is reset to -1, the empty marker, and the list is sized to the mission's
        // AgentSlot count so the slot indexes still line up.
        StatePlayer.SelectedAgents = new List<int>();
        if (StatePlayer.IsMainMission)
        {
            for (int i = 0; i < PlayerData.MainMissionManager.Data.AgentSlot; i++)
                StatePlayer.SelectedAgents.Add(-1);
        }
        else
        {
            for (int i = 0; i < PlayerData.MissionData[StatePlayer.SelectedMission].AgentSlot; i++)
                StatePlayer.SelectedAgents.Add(-1);
        }
    }
}
