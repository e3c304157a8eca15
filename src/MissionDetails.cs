/*
 * Detail panel for the mission picked in the mission menu. Enabling it reads the selected mission,
 * either the main mission's FieldMission or ActiveMissions[SelectedMission]. It fills icon,
 * colours, texts, rewards and funder, then lays out the agent slots from
 * StatePlayer.SelectedAgents. Disabling clears the texts and slots. InitAgentSlots is public
 * because ClearAgentButton calls it after resetting the selection, and it also decides whether the
 * clear button and the survival chance are shown. The survival chance is the party's summed stat
 * for the mission's stat type, item buffs included, divided by the mission's minimum and clamped
 * to 1–99 percent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This calss contain all the information on the mission details inthe Mission Menu
/// </summary>
public class MissionDetails : MonoBehaviour
{
    public FunderAffectionBar FunderBar;
    public ClearAgentButton ButtonClearAgent;

    public Image MissionThumb;
    public Image IconBackground;
    public Image Icon;
    public Text Title;
    public Text Threat;
    public Text Brief;
    public Text RewardMoney;
    public Text RewardFame;
    public Text FunderName;
    public Text SurvivalChance;

    public List<AgentSlotItemMD> AgentSlots;

    private FieldMission _mission;
    /// <summary>
    /// Written by AgentSlotItemMD just before it opens the agent list; starts at -1.
    /// </summary>
    public int SelectedSlot = -1;

    void OnEnable()
    {
        initMissionParameter();
        InitAgentSlots();
    }

    void OnDisable()
    {
        resetMissionParameter();
        ResetAgentSlots();
    }

    /// <summary>
    /// Get the parameter from the active mission and show it in the screen
    /// </summary>
    private void initMissionParameter()
    {
        //mission initialized
        if (StatePlayer.IsMainMission)
        {
            // The main mission is read from a component on the menu manager's MainMission object.
            // Other missions index ActiveMissions by SelectedMission, which must be a valid index
            // here.
            _mission = StatePlayer.MainMenuManager.MainMission.GetComponent<FieldMission>();
        }
        else
        {
            _mission = StatePlayer.MainMenuManager.ActiveMissions[StatePlayer.SelectedMission];
        }

        //Parameter initialized
        MissionThumb.sprite = _mission.Thumbnail;
        switch (_mission.StatType)
        {
            case MissionStatType.Stealth:
                Icon.sprite = PlayerData.ColorPreset.StealthSprite;
                IconBackground.color = PlayerData.ColorPreset.StealthColor;
                break;
            case MissionStatType.Brain:
                Icon.sprite = PlayerData.ColorPreset.BrainSprite;
                IconBackground.color = PlayerData.ColorPreset.BrainColor;
                break;
            case MissionStatType.Charm:
                Icon.sprite = PlayerData.ColorPreset.CharmSprite;
                IconBackground.color = PlayerData.ColorPreset.CharmColor;
                break;
            case MissionStatType.Lethality:
                Icon.sprite = PlayerData.ColorPreset.LethalitySprite;
                IconBackground.color = PlayerData.ColorPreset.LethalityColor;
                break;
            default: break;
        }

        // A main mission replaces the stat colour with the main-mission colour but keeps the stat
        // icon.
        if(StatePlayer.IsMainMission)
            IconBackground.color = PlayerData.ColorPreset.MainMissionColor;

        Title.text = _mission.MissionName;
        Threat.text = "" + _mission.Level;
        Brief.text = _mission.MissionSummary;
        RewardMoney.text = "$" + _mission.Data.MoneyReward;
        RewardFame.text = "" + _mission.Data.FameReward;
        // With no funder, the name shows NONE and the affection bar is hidden.
        FunderData f = _mission.GetSelectedFunderData();
        if (f != null)
        {
            FunderName.text = "" + f.Name;
            FunderBar.Set(f);
            FunderBar.gameObject.SetActive(true);
        }
        else
        {
            FunderName.text = "NONE";
            FunderBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reset all the mission parameter
    /// </summary>
    private void resetMissionParameter()
    {
        Title.text = string.Empty;
        Threat.text = string.Empty;
        Brief.text = string.Empty;
        RewardMoney.text = String.Empty;
        RewardFame.text = string.Empty;
        _mission = null;
    }

    public void InitAgentSlots()
    {
        // Becomes true once any slot that has a matching list entry holds an index of 0 or more;
        // it decides whether a survival chance is shown.
        bool hasAgent = false;
        for (int i = 0; i < AgentSlots.Count; i++)
        {
            // Slots beyond the mission's agent count get -2, which hides both the agent and the
            // plus image. Example: 3 selected entries and 5 slots give slots 3 and 4 the value -2.
            if (i < StatePlayer.SelectedAgents.Count)
            {
                AgentSlots[i].SetAgent(StatePlayer.SelectedAgents[i]);
                if (StatePlayer.SelectedAgents[i] >= 0)
                    hasAgent = true;
            }
            else
            {
                AgentSlots[i].SetAgent(-2);
            }
        }

        //Show/hide clear agent button
        if (isAgentAvailable())
            this.ButtonClearAgent.gameObject.SetActive(true);
        else
            this.ButtonClearAgent.gameObject.SetActive(false);

        //Show survival chance
        if (hasAgent)
            initSurvivalChance();
        else
            resetSurvivalChance();
    }

    /// <summary>
    /// Setting every slot to -2 leaves no agent or plus image showing while the panel is closed.
    /// </summary>
    public void ResetAgentSlots()
    {
        foreach (AgentSlotItemMD slot in AgentSlots)
            slot.SetAgent(-2);

        resetSurvivalChance();
    }
    private void initSurvivalChance()
    {
        // Example: a chance of 45 shows as "45% SURVIVAL CHANCE".
        SurvivalChance.text = "" + getSurvivalChance()+ "% SURVIVAL CHANCE";
    }

    private void resetSurvivalChance()
    {
        SurvivalChance.text = string.Empty;
    }

    /// <summary>
    /// Get survival chance by current agent and mission data
    /// </summary>
    /// <returns></returns>
    private int getSurvivalChance()
    {
        // Brain is only a starting value; both branches below overwrite it.
        MissionStatType statType = MissionStatType.Brain;
        MissionData missionData = null;
        float chance = 0;
        

        if (StatePlayer.IsMainMission)
        {
            missionData = PlayerData.MainMissionManager.Data;
            statType = StatePlayer.MainMenuManager.MainMission.GetComponent<FieldMission>().StatType;
        }
        else
        {
            missionData = PlayerData.MissionData[StatePlayer.SelectedMission];
            statType = StatePlayer.MainMenuManager.ActiveMissions[StatePlayer.SelectedMission].StatType;
        }

        float TotalBrain = 0f;
        float TotalCharm = 0f;
        float TotalStealth = 0f;
        float TotalLethality = 0f;

        // Each requirement is at least 1, so the divisions below never divide by zero; a minimum
        // of 0 counts as 1.
        float RequiredBrain = Mathf.Max(1, missionData.MinBrain);
        float RequiredStealth = Mathf.Max(1, missionData.MinStealth);
        float RequiredCharm = Mathf.Max(1, missionData.MinCharm);
        float RequiredLethality = Mathf.Max(1, missionData.MinLethality);

        foreach (int id in StatePlayer.SelectedAgents)
        {
            // Indexes outside PlayerAgent, including the -1 empty slots, add nothing to the
            // totals.
            if (id >= 0 && id < PlayerData.PlayerAgent.Count)
            {
                TotalBrain += PlayerData.PlayerAgent[id].Stat.Brain;
                TotalCharm += PlayerData.PlayerAgent[id].Stat.Charm;
                TotalStealth += PlayerData.PlayerAgent[id].Stat.Stealth;
                TotalLethality += PlayerData.PlayerAgent[id].Stat.Lethality;

                //Get all agent item buff 
                foreach (ItemData item in PlayerData.PlayerAgent[id].Items)
                {
                    // Each equipped item adds its BuffAmount to the matching total, so items raise
                    // the chance only when their buff matches the mission's stat.
                    switch (item.BuffType)
                    {
                        case AgentStatType.Stealth:
                            TotalStealth += item.BuffAmount;
                            break;
                        case AgentStatType.Brain:
                            TotalBrain += item.BuffAmount;
                            break;
                        case AgentStatType.Charm:
                            TotalCharm += item.BuffAmount;
                            break;
                        case AgentStatType.Lethality:
                            TotalLethality += item.BuffAmount;
                            break;
                        default: break;
                    }
                }
            }
        }

        // Only the total for the mission's stat enters the result. Example: a Brain total of 30
        // against MinBrain 40 gives 100 * 30 / 40 = 75.
        switch (statType)
        {
            case MissionStatType.Brain:
                chance = 100f * TotalBrain / RequiredBrain;
                break;

            case MissionStatType.Charm:
                chance = 100f * TotalCharm / RequiredCharm;
                break;

            case MissionStatType.Lethality:
                chance = 100f * TotalLethality / RequiredLethality;
                break;

            case MissionStatType.Stealth:
                chance = 100f * TotalStealth / RequiredStealth;
                break;

            default: break;
        }
        // The shown chance is never 0 or 100: an empty party's 0 becomes 1, and 150 becomes 99.
        chance = Mathf.Clamp(chance, 1, 99);
        // The cast truncates, so 74.9 becomes 74.
        return (int)chance;
    }

    /// <summary>
    /// Show detail panel
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        // The panel is activated first because a coroutine cannot start on an inactive object; the
        // coroutine only plays the show animation.
        StartCoroutine("show");
    }

    IEnumerator show()
    {
        GetComponent<Animator>().Play("d2 show");
        yield return new WaitForSeconds(0.85f);
    }

    /// <summary>
    /// Close detail panel
    /// </summary>
    public void Close()
    {
        // Deactivating runs OnDisable, which clears the texts and resets the slots.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Check if agent is available or not
    /// </summary>
    /// <returns></returns>
    private bool isAgentAvailable()
    {
        // Stops at the first entry of 0 or more; an empty or all-negative list gives false, which
        // hides the clear button.
        bool isavailable = false;
        foreach (int id in StatePlayer.SelectedAgents)
        {
            if (id >= 0)
            {
                isavailable = true;
                break;
            }
        }
        return isavailable;
    }
}
