/*
 * Shows one agent at a time from AgentList in a details panel, with wrap-around navigation between
 * entries. SetState picks which buttons and panels appear for applicants, hired agents or sending
 * an agent. RefreshAgent then runs a coroutine that flashes a face glitch, waits briefly and
 * pushes the selected AgentData into each child UI widget. Selected is shared by navigation,
 * refresh and GetSelectedAgent, so AgentList must be filled before the panel is enabled or
 * refreshed. Show and Hide play the open and close animations and toggle the navigation buttons
 * around them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AgentDetails : MonoBehaviour 
{
    public AgentDetailsState State;
    public AgentBehaviour AgentObject;
    public AgentNameMM NameUI;
    public AgentLevelMM LevelUI;
    public AgentJobMM JobUI;
    public AgentSalaryMM SalaryUI;
    public AgentExpMM ExpUI;
    public LevelUpObjectMM LevelUpObj;
    public AgentCounterMM ApplicantCounter;
    public List<AgentStatMM> StatUI;
    public List<AgentItemMM> AgentItems;
    [HideInInspector]
    public List<AgentData> AgentList;
    public HireButtonMM ButtonHire;
    public FireButtonMM ButtonFire;
    public SendButtonMM ButtonSend;
    public RectTransform FaceGlitch;
    public RectTransform SalaryObj;

    public List<NavigationButtonMM> ButtonNav;
    [HideInInspector]
	public int Selected;
    [HideInInspector]
    public Animator Animator;
    /// <summary>
    /// Resting position saved in Awake. hide moves the panel to (1000, 1000) while the animator
    /// resets, then puts it back here.
    /// </summary>
    private Vector3 _defpos;

    private void Awake()
    {
        Animator = GetComponent<Animator>();
        _defpos = transform.position;
    }

    private void OnEnable()
    {
        // Each time the panel is enabled it redraws the current selection with the glitch effect.
        RefreshAgent();
    }

    private void OnDisable()
    {
        CancelInvoke("refreshAgent");
        StopAllCoroutines();
        // Coroutines can be cut off part-way through, so the level-up badge is hidden here rather
        // than left in whatever state it had.
        LevelUpObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Applicants get Hire and the applicant counter, and hired agents get Fire. Sending hides the
    /// salary and shows Fire plus Send. Any other value leaves the controls as they were.
    /// </summary>
    public void SetState(AgentDetailsState state)
    {
        State = state;
        switch(State)
        {
            case AgentDetailsState.Applicants:
                SalaryObj.gameObject.SetActive(true);
                ButtonHire.gameObject.SetActive(true);
                ButtonFire.gameObject.SetActive(false);
                ButtonSend.gameObject.SetActive(false);
                ApplicantCounter.gameObject.SetActive(true);
                break;
            case AgentDetailsState.PlayerAgents:
                SalaryObj.gameObject.SetActive(true);
                ButtonHire.gameObject.SetActive(false);
                ButtonFire.gameObject.SetActive(true);
                ButtonSend.gameObject.SetActive(false);
                ApplicantCounter.gameObject.SetActive(false);
                break;
            case AgentDetailsState.SendAgent:
                SalaryObj.gameObject.SetActive(false);
                ButtonHire.gameObject.SetActive(false);
                ButtonFire.gameObject.SetActive(true);
                // Send's state is refreshed before the button becomes visible.
                ButtonSend.RefreshButtonState();
                ButtonSend.gameObject.SetActive(true);
                ApplicantCounter.gameObject.SetActive(false);
                break;
            default:
                break;
        }

        // Navigation arrows appear only when there is more than one agent to step through.
        if (AgentList.Count > 1)
        {
            setNavigationButtons(true);
        }
        else
        {
            setNavigationButtons(false);
        }
    }

    public void NextAgent()
    {
        // Wraps past the end: with 3 agents, Selected 2 goes back to 0.
        if (Selected >= AgentList.Count - 1)
        {
            Selected = 0;
        }
        else
        {
            Selected++;
        }

        RefreshAgent();
    }

    public void PrevAgent()
    {
        // Wraps before the start: with 3 agents, Selected 0 goes to 2. With an empty list it
        // becomes -1, which RefreshAgent then ignores.
        if (Selected <= 0)
        {
            Selected = AgentList.Count - 1;
        }
        else
        {
            Selected--;
        }

        RefreshAgent();
    }

    public void RefreshAgent()
    {
        RefreshAgent(true);
    }

    public void RefreshAgent(bool showGlitch)
    {
        // An out-of-range Selected, including any index into an empty list, makes this call do
        // nothing.
        if (Selected >= 0 && Selected < AgentList.Count)
        {
            // Restarting by name cancels a pending refresh, so fast navigation ends on the latest
            // agent only.
            StopCoroutine("refresh");
            StartCoroutine("refresh", showGlitch);

            // Starts the level-up tutorial while it is still unplayed, once the selected agent is
            // below the level cap and has at least NextExp.
            if (PlayerData.TutorialData[TutorialType.LevelUp].Status == TutorialDataStatus.Unplayed
                && AgentList[Selected].Level < PlayerData.Settings.AgentLevelCap 
                && AgentList[Selected].Exp >= AgentList[Selected].NextExp)
            {
                // PlayTutorial (LEVEL UP)
                StatePlayer.MainMenuManager.PlayTutorial(TutorialType.LevelUp);
            }
        }
    }

    /// <summary>
    /// The glitch covers the face for 0.1 s while the agent model is swapped. It is switched off
    /// after AgentObject.Set whether or not it was shown.
    /// </summary>
    private IEnumerator refresh(bool showGlitch)
    {
        if (State == AgentDetailsState.SendAgent)
        {
            ButtonSend.RefreshButtonState();
        }

        if (showGlitch)
        {
            FaceGlitch.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.1f);
        AgentObject.Set(AgentList[Selected]);
        FaceGlitch.gameObject.SetActive(false);
        NameUI.Set(AgentList[Selected]);
        LevelUI.Set(AgentList[Selected]);
        JobUI.Set(AgentList[Selected]);
        SalaryUI.Set(AgentList[Selected]);
        // Without the glitch the exp bar jumps straight to its value instead of animating from
        // empty.
        if (showGlitch)
        {
            ExpUI.Set(AgentList[Selected]);
        }
        else
        {
            ExpUI.Set(AgentList[Selected], false);
        }
        // The counter is one-based: Selected 0 of 4 agents reads 1/4.
        ApplicantCounter.SetText(Selected + 1, AgentList.Count);
        foreach (AgentStatMM statui in StatUI)
        {
            statui.Set(AgentList[Selected]);
        }
        refreshItem();
        // The level-up badge needs at least NextExp, a level below the cap, and a non-applicant
        // view. Applicants never show it.
        if (AgentList[Selected].Exp >= AgentList[Selected].NextExp 
            && AgentList[Selected].Level < PlayerData.Settings.AgentLevelCap
            && State != AgentDetailsState.Applicants)
        {
            LevelUpObj.Refresh();
            LevelUpObj.gameObject.SetActive(true);
        }
        else
        {
            LevelUpObj.gameObject.SetActive(false);
        }

        if (AgentList.Count > 1)
        {
            setNavigationButtons(true);
        }
        else
        {
            setNavigationButtons(false);
        }
    }

    private void refreshItem()
    {
        // An applicant's item slots ignore taps; other agents' slots open the shop.
        bool slotsEnabled = State == AgentDetailsState.Applicants ? false : true;

        for (int i = 0; i < AgentItems.Count; i++)
        {
            // Slots beyond the agent's item count are cleared with a null item and index -1.
            if (i < AgentList[Selected].Items.Count)
            {
                AgentItems[i].SetItem(AgentList[Selected].Items[i], i, slotsEnabled);
            }
            else
            {
                AgentItems[i].SetItem(null, -1, slotsEnabled);
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // show plays the open animation, then after 1.1 s shows the arrows if more than one agent
        // is listed.
        StartCoroutine("show");
    }

    private IEnumerator show()
    {
        Animator.Play("details show");
        yield return new WaitForSeconds(1.1f);
        if (AgentList.Count > 1)
        {
            setNavigationButtons(true);
        }
        else
        {
            setNavigationButtons(false);
        }
    }

    public void Hide()
    {
        StartCoroutine("hide");
    }

    private IEnumerator hide()
    {
        // Arrows are hidden first so they are not visible during the 0.917 s close animation.
        setNavigationButtons(false);
        Animator.Play("details close");
        yield return new WaitForSeconds(.917f);
        // The panel is parked off-screen while the animator switches to its empty state, so the
        // reset is not seen. The saved position is restored before the panel is deactivated.
        transform.position = new Vector3(1000, 1000, transform.position.z);
        Animator.Play("empty");
        yield return new WaitForSeconds(.1f);
        transform.position = _defpos;
        gameObject.SetActive(false);
    }


    private void setNavigationButtons(bool value)
    {
        foreach (var item in ButtonNav)
        {
            item.gameObject.SetActive(value);
        }
    }
    
    private void setObject(bool value)
    {
        for (int i = 0; i < transform.childCount; i++ )
        {
            transform.GetChild(i).gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Precondition: Selected must be a valid index into AgentList.
    /// </summary>
    public AgentData GetSelectedAgent()
    {
        return AgentList[Selected];
    }
}
