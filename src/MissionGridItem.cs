/*
 * Grid card for one side mission. Order is its index into both ActiveMissions, read in OnEnable,
 * and PlayerData.MissionData, read in playitem and click, and those reads do no range check. Each
 * enable fills title, brief, threat and thumbnail, picks a header colour from the mission's stat
 * type, and fills the reward and funder parts from the mission data. MissionGrid calls Play, which
 * swaps reward and funder every 2.5 seconds when the mission has a funder. A click stores Order as
 * the selected mission, fills SelectedAgents with one -1 per agent slot and opens the details
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MissionGridItem : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    public int Order = -1;

    public RewardItemMG ItemReward;
    public FunderItemMG ItemFunder;

    public Image MissionThumb;
    public Image HeaderBG;

    public Text Title;
    public Text Brief;
    public Text Threat;

    public FieldMission Mission;

    private Animator _animator;
    private bool _clicked;
    private float _changeinterval = 2.5f;

    #region UNITY CALLBACK

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    void OnEnable()
    {
        // The mission is read again on every enable, so the card follows changes to
        // ActiveMissions.
        Mission = StatePlayer.MainMenuManager.ActiveMissions[Order];
        setMission();
    }

    void OnDisable()
    {
        _clicked = false;
        StopAllCoroutines();
    }

    #endregion
    /// <summary>
    /// Initialize mission into the item
    /// </summary>
    private void setMission()
    {
        // Names of 20 or more characters are cut to the first 17 characters plus three dots, so no
        // shown title is longer than 20 characters.
        if (Mission.MissionName.Length >= 20)
            Title.text = Mission.MissionName.Substring(0, 17) + "...";
        else
            Title.text = Mission.MissionName;

        Brief.text = Mission.MissionBrief;
        Threat.text = "" + Mission.Level;
        MissionThumb.sprite = Mission.Thumbnail;

        // A stat type outside these four keeps the header's previous colour.
        switch (Mission.StatType)
        {
            case MissionStatType.Lethality:
                HeaderBG.color = PlayerData.ColorPreset.LethalityColor;
                break;
            case MissionStatType.Charm:
                HeaderBG.color = PlayerData.ColorPreset.CharmColor;
                break;
            case MissionStatType.Brain:
                HeaderBG.color = PlayerData.ColorPreset.BrainColor;
                break;
            case MissionStatType.Stealth:
                HeaderBG.color = PlayerData.ColorPreset.StealthColor;
                break;
            default: break;
        }

        //Validate that the mission exist
        if (Order >= 0 && Order < PlayerData.MissionData.Count)
        {
            // With Order outside MissionData's range, the reward and funder parts keep their
            // previous state and values.
            ItemReward.gameObject.SetActive(true);
            ItemReward.SetMission(PlayerData.MissionData[Order]);
            // The funder is filled but starts hidden, so playitem only toggles visibility.
            ItemFunder.gameObject.SetActive(false);
            ItemFunder.SetMission(PlayerData.MissionData[Order]);
        }
    }

    /// <summary>
    /// Start play the item funder and reward item.
    /// This function will be called by grid class
    /// </summary>
    public void Play()
    {
        StartCoroutine("playitem");
    }

    /// <summary>
    /// Play funder and reward item
    /// </summary>
    /// <returns></returns>
    IEnumerator playitem()
    {
        // A negative FunderID ends the coroutine after one frame, with the reward left visible.
        if (PlayerData.MissionData[Order].FunderID >= 0)
        {
            // The loop has no exit and runs until OnDisable stops it: the funder appears after 2.5
            // s, the reward returns after 5 s, and so on.
            while(true)
            {
                yield return new WaitForSeconds(_changeinterval);
                ItemReward.gameObject.SetActive(false);
                ItemFunder.gameObject.SetActive(true);

                yield return new WaitForSeconds(_changeinterval);
                ItemReward.gameObject.SetActive(true);
                ItemFunder.gameObject.SetActive(false);
            }
        }
        yield return new WaitForEndOfFrame();
    }

    #region EVENT SYSTEM

    /// <summary>
    /// Press plays "grid pressed" and release plays "normal"; a completed click then plays "grid
    /// released".
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        _animator.Play("grid pressed");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animator.Play("normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
            StartCoroutine("click");
    }


    IEnumerator click()
    {
        _clicked = true;
        _animator.Play("grid released");
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.2f);

        // MissionDetails and ClearAgentButton read MissionData and ActiveMissions through this
        // stored index.
        StatePlayer.SelectedMission = Order;
        StatePlayer.SelectedAgents = new List<int>();
        // Example: a mission with AgentSlot 3 gives [-1, -1, -1], three empty slots with plus
        // images.
        for (int i = 0; i < PlayerData.MissionData[StatePlayer.SelectedMission].AgentSlot; i++)
            StatePlayer.SelectedAgents.Add(-1);

        StatePlayer.MainMenuManager.OpenMissionDetails();

        _clicked = false;
    }
    #endregion
}
