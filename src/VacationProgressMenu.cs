/*
 * Plays the chosen vacation week by week and applies each week's effects to PlayerData. Play takes
 * SelectedData from the vacation list, generates each week's mission offers in advance, and starts
 * play, which sets IsPlaying for VacationMenu to poll. For each week, play animates the week fill
 * and heat bar, then applies funder affection, weekly money, the week advance, mission progress,
 * that week's offers and applicant refresh. After the last week it flashes, subtracts the heat,
 * refreshes funders, saves, reloads missions and clears IsPlaying.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class VacationProgressMenu : MonoBehaviour {
    //Object Bindings
    public RectTransform Flash;
    public Text VacationTitle;
    public Text WeekText;
    public Image WeekFill;

    public float Speed = 2f;

    public bool IsPlaying = false;

    private VacationData _data;
    private List<List<MissionData>> _populatedmission;

    #region Monobehvaior Methods
    void OnDisable()
    {
        Flash.gameObject.SetActive(false);
    }
    #endregion

    #region Main Methods
    public void Play()
    {
        _data = StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData;

        populateMissions();

        Flash.gameObject.SetActive(false);
        gameObject.SetActive(true);
        StartCoroutine("play");
    }

    IEnumerator play()
    {
        IsPlaying = true;

        //Heat Projection
        Vector3 localscale = StatePlayer.MainMenuManager.VacationMenu.HeatBar.ReductionBar.localScale;
        // The reduction bar is emptied and the fill is set to current heat, so the animation
        // starts from the unreduced bar.
        localscale.x = 0;
        StatePlayer.MainMenuManager.VacationMenu.HeatBar.ReductionBar.localScale = localscale;

        localscale = StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale;
        localscale.x = (float)PlayerData.Heat / (float)PlayerData.MaxHeat;
        StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale = localscale;

        VacationTitle.text = "Vacation On Progress";
        WeekText.text = getWeekString(_data.Week);
        WeekFill.fillAmount = 0f;

        yield return new WaitForSeconds(1f);

        //Individual Checks
        float heatfract = (float)_data.Heat / (float)_data.Week;
        for (int i = 1; i <= _data.Week; i++)
        {
            //Calculate Lerp Fill Progress
            float wpstart = 0;
            float wpend = 1;
            float hfstart = StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale.x;
            float hfend = (PlayerData.Heat - (heatfract * i)) / PlayerData.MaxHeat;
            hfend = Mathf.Clamp01(hfend);

            //Animate
            float cinterval = 0;
            // cinterval grows by Speed per second, so each week takes about 1/Speed seconds (0.5 s
            // at the default of 2). Lerp clamps values past 1, so the last frame lands on the
            // targets.
            while (cinterval < 1f)
            {
                cinterval += Time.deltaTime * Speed;
                yield return new WaitForEndOfFrame();

                WeekFill.fillAmount = Mathf.Lerp(wpstart, wpend, cinterval);

                localscale = StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale;
                localscale.x = Mathf.Lerp(hfstart, hfend, cinterval);
                StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale = localscale;
            }

            //Individual Update
            WeekText.text = getWeekString(_data.Week - i);

            if (i >= _data.Week)
            {
                VacationTitle.text = "Vacation Completed";
            }

            //Update
            updateFunder();
            updateMoney();

            //Update Week
            PlayerData.AddWeek();

            PlayerData.MainMissionManager.UpdateProgress();

            //Missions
            for (int j = 0; j < PlayerData.MissionData.Count; j++)
            {
                PlayerData.MissionData[j] = _populatedmission[i-1][j];
            }

            AgentUtility.RefreshApplicantAgents();

            StatePlayer.MainMenuManager.CanvasOver.Money.UpdateText();
            StatePlayer.MainMenuManager.CanvasOver.Time.UpdateText();
        }

        StatePlayer.MusicManager.PlaySFX(SFXType.Glitch);

        //Play Flash
        StartCoroutine("playflash");

        WeekText.text = getWeekString(0);

        //Update All
        PlayerData.Heat = Mathf.Clamp(PlayerData.Heat - _data.Heat, 0, PlayerData.MaxHeat);
        FunderUtility.RefreshFunderItem();
        FunderUtility.RefreshFunderVacation();
        SaveGameManager.SaveAllData();

        StatePlayer.MainMenuManager.ReloadActiveMissions();

        IsPlaying = false;
    }

    /// <summary>
    /// Example: 3 gives "3 Weeks Remaining", 1 gives "1 Week Remaining", and 0 or below gives no
    /// text.
    /// </summary>
    string getWeekString(int week)
    {
        if (week <= 0)
        {
            return string.Empty;
        }
        else if (week <= 1)
        {
            return string.Empty + week + " Week Remaining";
        }
        else
        {
            return string.Empty + week + " Weeks Remaining";
        }
    }

    /// <summary>
    /// Rebuilds FunderSpeeches each week. Every mission with a FunderID of 0 or more lowers the
    /// first funder with that ID by Level times FunderDec, truncated to int and clamped to the
    /// settings range. A change of affection status queues a down or up line; for example, Level 2
    /// with FunderDec 1.5 takes off 3.
    /// </summary>
    void updateFunder()
    {
        //Start
        StatePlayer.FunderSpeeches = new List<string>();

        foreach (MissionData m in PlayerData.MissionData)
        {
            Debug.Log("vac missionID: " + m.ID);
            if (m.FunderID >= 0)
            {
                foreach (FunderData d in PlayerData.FunderData)
                {
                    if (d.ID == m.FunderID)
                    {
                        FunderAffectionType prevstatus = FunderUtility.GetFunderAffectionStatus(d);
                        d.Affection -= (int)(m.Level * PlayerData.Settings.FunderDec);
                        d.Affection = Mathf.Clamp(d.Affection, (int)PlayerData.Settings.FunderMinAffection, (int)PlayerData.Settings.FunderMaxAffection);
                        FunderAffectionType newstatus = FunderUtility.GetFunderAffectionStatus(d);
                        if (newstatus < prevstatus)
                        {
                            StatePlayer.FunderSpeeches.Add(d.GetRandomizedAffectionDownDialog());
                        }
                        else if (newstatus > prevstatus)
                        {
                            StatePlayer.FunderSpeeches.Add(d.GetRandomizedAffectionUpDialog());
                        }
                        break;
                    }
                }
            }
        }
    }

    void updateMoney()
    {
        PlayerData.Money += PlayerData.GetWeeklyMoney();
    }

    IEnumerator playflash()
    {
        Flash.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.583f);

        Flash.gameObject.SetActive(false);
    }

    /// <summary>
    /// Produces one list of three generated missions for each vacation week. Like a new board,
    /// each week's list stands in for the offers while it is made, so its three differ.
    /// </summary>
    void populateMissions()
    {
        // The current offers are saved and put back, so the board stays unchanged until play
        // installs week one's list.
        List<MissionData> offers = PlayerData.MissionData;
        _populatedmission = new List<List<MissionData>>();
        for (int i = 0; i < _data.Week; i++)
        {
            _populatedmission.Add(PlayerData.MissionData = new List<MissionData>());
            for (int j = 0; j < 3; j++)
            {
                _populatedmission[i].Add(MissionUtility.GenerateMissionData());
            }
        }
        PlayerData.MissionData = offers;
    }
    #endregion
}
