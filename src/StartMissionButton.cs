/*
 * Starts the selected mission when tapped. With an agent selected, it compacts SelectedAgents,
 * stops the music and waits as long as the loading screen reports. It then logs analytics if
 * present, sets LastState to MainMenu and loads the PrototypeMission scene. Otherwise it waits the
 * glitch interval and opens the no-agent dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start mission if agent are selected
/// </summary>
public class StartMissionButton : MonoBehaviour,  IPointerClickHandler
{
    private bool _clicked;

	public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
            StartCoroutine("click");
    }
    
    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        if (StatePlayer.IsAgentSelected)
        {
            normalizeAgentData();
            StatePlayer.MusicManager.StopBGM();

            //Load closing animation
            yield return new WaitForSeconds(StatePlayer.MainMenuManager.LoadingObj.ShowLoading());

            //Make analytics
            if(StatePlayer.Analytics != null)
                StatePlayer.Analytics.LogMission();
            
            //Make sure the next state is none
            StatePlayer.LastState = PlayerState.MainMenu;
            Application.LoadLevel("PrototypeMission");
        }
        else 
        {
            yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);
            StatePlayer.MainMenuManager.OpenDialogBox(DialogBoxType.NoSelectedAgent);
        }

        _clicked = false;
    }

    /// <summary>
    /// Moves the chosen agents to the front in their original order and pads with -1, keeping the
    /// list's length. Example: [-1, 4, -1, 2] becomes [4, 2, -1, -1].
    /// </summary>
    private void normalizeAgentData()
    {
        List<int> list = new List<int>();
        foreach (int id in StatePlayer.SelectedAgents)
        {
            if (id >= 0)
                list.Add(id);
        }

        for (int i = list.Count; i < StatePlayer.SelectedAgents.Count; i++)
            list.Add(-1);

        for(int i = 0; i < list.Count; i ++)
            StatePlayer.SelectedAgents[i] = list[i];
    }
}
