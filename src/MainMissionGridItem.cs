/*
 * Grid card for the single main mission, refilled from MainMissionManager each time it is enabled.
 * setMission writes the texts and thumbnail, then shows parts by mission type: demo, last and
 * trial missions show none of reward, threat, funder or progress, the finale shows reward and
 * threat, and every other type shows only the progress bar. MissionGrid calls Play after its show
 * animation; for the finale, and only while a funder exists, this swaps reward and threat with the
 * funder every 2.5 seconds. Clicking a finale or last mission marks the main mission selected,
 * empties the agent list and opens the details panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Set the main mission item to the missi menu
/// </summary>
public class MainMissionGridItem : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public RewardItemMG ItemReward;
    public FunderItemMG ItemFunder;
    public ProgressItemMG ItemProgress;

    public Image MissionThumb;
    public Image HeaderBG;
    public Image ThreatIcon;

    public Text Title;
    public Text Brief;
    public Text ThreatText;
    public Text ThreatAmount;

    public BaseMission Mission;

    private Animator _animator;
    private bool _clicked;
    /// <summary>
    /// Seconds each side stays visible in the finale's reward/funder cycle.
    /// </summary>
    private float _changeinterval = 2.5f;

    #region UNITY_CALLBACK

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        //Check if there's any update from the progress
        PlayerData.MainMissionManager.UpdateProgress();
        
        // The mission is read again on every enable, so a new main mission appears the next time
        // the card is shown.
        Mission = StatePlayer.MainMenuManager.MainMission;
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
        Title.text = Mission.MissionName;
        Brief.text = Mission.MissionBrief;
        ThreatAmount.text = "" + Mission.Level;
        MissionThumb.sprite = Mission.Thumbnail;

        // Reward and funder are filled for every type, even when the branch below hides them, so
        // playitem only has to toggle visibility.
        ItemReward.gameObject.SetActive(true);
        ItemReward.SetMission(PlayerData.MainMissionManager.Data);
        ItemFunder.gameObject.SetActive(false);
        ItemFunder.SetMission(PlayerData.MainMissionManager.Data);
        ItemProgress.SetItem();
        if (PlayerData.MainMissionManager.MissionType == MainMissionType.DemoMission ||
            PlayerData.MainMissionManager.MissionType == MainMissionType.LastMission ||
            PlayerData.MainMissionManager.MissionType == MainMissionType.TrialMission)
        {
            ItemReward.gameObject.SetActive(false);
            ThreatIcon.gameObject.SetActive(false);
            ThreatText.gameObject.SetActive(false);
            ThreatAmount.gameObject.SetActive(false);
            ItemFunder.gameObject.SetActive(false);
            ItemProgress.gameObject.SetActive(false);
        }
        else if (PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission)
        {
            ItemReward.gameObject.SetActive(true);
            ThreatIcon.gameObject.SetActive(true);
            ThreatText.gameObject.SetActive(true);
            ThreatAmount.gameObject.SetActive(true);
            ItemFunder.gameObject.SetActive(false);
            ItemProgress.gameObject.SetActive(false);
        }
        else
        {
            // Every remaining type shows only the progress bar, which ProgressItemMG fills from
            // CurrentProgress and MaxProgress.
            ItemReward.gameObject.SetActive(false);
            ThreatIcon.gameObject.SetActive(false);
            ThreatText.gameObject.SetActive(false);
            ThreatAmount.gameObject.SetActive(false);
            ItemFunder.gameObject.SetActive(false);
            ItemProgress.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Start play the item funder and reward item.
    /// This function will be called by grid class
    /// </summary>
    public void Play()
    {
        // Only the finale cycles; other types keep the parts setMission left visible.
        if (PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission)
            StartCoroutine("playitem");
    }

    /// <summary>
    /// Play funder and reward item
    /// </summary>
    /// <returns></returns>
    IEnumerator playitem()
    {
        // A negative FunderID means there is no funder to show, so the coroutine ends after one
        // frame and the reward stays up.
        if (PlayerData.MainMissionManager.Data.FunderID >= 0)
        {
            // The loop has no exit; only StopAllCoroutines in OnDisable ends it. After 2.5 s the
            // funder replaces reward and threat, after 5 s they swap back, and so on.
            while (true)
            {
                yield return new WaitForSeconds(_changeinterval);
                ItemReward.gameObject.SetActive(false);
                ThreatIcon.gameObject.SetActive(false);
                ThreatText.gameObject.SetActive(false);
                ThreatAmount.gameObject.SetActive(false);
                ItemFunder.gameObject.SetActive(true);

                yield return new WaitForSeconds(_changeinterval);
                ItemReward.gameObject.SetActive(true);
                ThreatIcon.gameObject.SetActive(true);
                ThreatText.gameObject.SetActive(true);
                ThreatAmount.gameObject.SetActive(true);
                ItemFunder.gameObject.SetActive(false);
            }
        }
        yield return new WaitForEndOfFrame();
    }

    #region EVENT SYSTEM

    public void OnPointerDown(PointerEventData eventData)
    {
        // Press feedback is limited to the finale; other types keep their current animation state.
        if (PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission)
            _animator.Play("grid pressed");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission)
            _animator.Play("normal");
    }

    /// <summary>
    /// Only the finale (field) mission and the full game's last mission can be opened from the grid.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Demo and trial cards, and the progress-type cards, ignore clicks entirely.
        if (!_clicked)
            if (PlayerData.MainMissionManager.MissionType == MainMissionType.FinaleMission || PlayerData.MainMissionManager.MissionType == MainMissionType.LastMission)
                StartCoroutine("click");
    }


    IEnumerator click()
    {
        _clicked = true;
        _animator.Play("grid released");
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(0.2f);

        // SelectedMission is set to -2 here rather than to an index into ActiveMissions;
        // MissionDetails reads the main mission through IsMainMission instead of this index.
        StatePlayer.SelectedMission = -2;
        StatePlayer.SelectedAgents = new List<int>();
        // One -1 per agent slot of the main mission; AgentSlotItemMD shows -1 as an empty slot
        // with a plus image. Example: AgentSlot 2 gives [-1, -1].
        for (int i = 0; i < PlayerData.MainMissionManager.Data.AgentSlot; i++)
            StatePlayer.SelectedAgents.Add(-1);

        StatePlayer.MainMenuManager.OpenMissionDetails();

        // If the card is disabled during the 0.2 s wait, OnDisable clears the flag instead.
        _clicked = false;
    }
    #endregion
}
