/*
 * Runs the front menu as a state machine on State and registers itself in StatePlayer.FrontManager
 * so buttons can reach it. Each Show or Close method starts a coroutine that sets State to None
 * and starts the target's animation. The coroutine waits the seconds that animation returns, then
 * sets the resting state. While State is None, Escape is ignored and CommandBack matches no case,
 * so input during a transition does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class FrontMenuManager : MonoBehaviour
{
    public FrontMenuState State = FrontMenuState.None;

    public DialogFront Dialog;
	public CreditFront Credit;
	public Blur BlurFX;
	public LoadingObject LoadingObject;
    public HelpMenu Help;
    public AchievementMenu Achievement;
    public CameraGlitchFX GlitchFX;

    public Transform Front;
	public Transform DimObject;
    public Transform ButtonBack;
	
	/// <summary>
	/// Loads the save before anything else reads PlayerData; without one, the achievements, which
	/// outlive a game, are still loaded. It creates the music and analytics managers once if they
	/// are missing.
	/// </summary>
	void Awake()
    {
        if (SaveGameManager.HasSaveGame)
            SaveGameManager.LoadAllData();
        else
            SaveGameManager.LoadAchievement();

        // Buttons and help items reach this instance through this static field, and OnDestroy
        // clears it.
        StatePlayer.FrontManager = this;

		// Each manager prefab is loaded and instantiated only while its static field is empty.
		if(StatePlayer.MusicManager == null)
		{
			MusicManager musicmanager = Resources.Load<MusicManager>("MusicManager");
			Instantiate(musicmanager);
		}
		
		if(StatePlayer.Analytics == null)
		{
			AnalyticsManager analytics = Resources.Load<AnalyticsManager>("AnalyticsManager");
			Instantiate(analytics);
		}
	}

    void Start()
    {
        StartCoroutine("show");
    }

	void OnDestroy()
	{
        StatePlayer.FrontManager = null;
    }

	void Update()
	{
        // Escape is read only outside transitions, so a press during an animation is dropped
        // rather than queued.
        if (State != FrontMenuState.None)
        {
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				CommandBack();
			}
		}
	}
	
	IEnumerator show()
	{
		State = FrontMenuState.None;

		StatePlayer.MusicManager.PlayBGM(BGMType.SpyDemise);
		
		// CloseLoading returns how long hiding the loading screen takes, and the menu takes input
		// only after that.
		yield return new WaitForSeconds(LoadingObject.CloseLoading());
		
		State = FrontMenuState.Front;

        CheckAndShowAchievement();
    }

    public void ToMainMenu()
    {
        State = FrontMenuState.None;

        StatePlayer.LastState = PlayerState.FrontMenu;

        // With a save the main menu scene loads; without one the music stops and the intro scene
        // plays first.
        if (SaveGameManager.HasSaveGame)
        {
            Application.LoadLevel("PrototypeMenu");
        }
        else
        {
            StatePlayer.MusicManager.StopBGM();

            Application.LoadLevel("Intro");
        }
    }
	
	public void ShowDialog(DialogFrontState desiredState)
	{
		StartCoroutine("showdialog", desiredState);
	}

    IEnumerator showdialog(DialogFrontState state)
	{
		State = FrontMenuState.None;

		BlurFX.enabled = true;
		DimObject.gameObject.SetActive(true);
		
		// Dialog.Show returns its animation length, and State becomes Dialog only after it, so
		// Escape cannot close a half-shown dialog.
		yield return new WaitForSeconds(Dialog.Show(state));
		
		State = FrontMenuState.Dialog;
	}
	
	public void CloseDialog()
	{
		StartCoroutine("closedialog");
	}

    /// <summary>
    /// The dialog state is captured before closing because Dialog.Close may change it. Each dialog
    /// returns to Front.
    /// </summary>
    IEnumerator closedialog()
	{
        State = FrontMenuState.None;

        DialogFrontState prevdialogstate = Dialog.State;

        BlurFX.enabled = false;
		DimObject.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(Dialog.Close());

        switch (prevdialogstate)
        {
            case DialogFrontState.Exit:
                State = FrontMenuState.Front;
                break;
            case DialogFrontState.NewGame:
            case DialogFrontState.ConfirmTutorial:
                State = FrontMenuState.Front;
                break;
        }
    }
	
	public void ShowCredit()
	{
		StartCoroutine("showcredit");
	}

    IEnumerator showcredit()
	{
		State = FrontMenuState.None;
		
		BlurFX.enabled = true;
		DimObject.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(Credit.Show());
		
		State = FrontMenuState.Credit;
	}
	
	public void CloseCredit()
	{
		StartCoroutine("closecredit");
	}

    IEnumerator closecredit()
    {
        State = FrontMenuState.None;
		
		BlurFX.enabled = false;
		DimObject.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(Credit.Close());
		
		State = FrontMenuState.Front;
	}

    public void ShowFront()
    {
        StartCoroutine("front");
    }

    IEnumerator front()
    {
        // Achievements are checked again on every return to the front panel.
        CheckAndShowAchievement();

        // The previous state is read before State is cleared because it decides which panel to
        // hide.
        FrontMenuState prevstate = State;

        State = FrontMenuState.None;

        ButtonBack.gameObject.SetActive(false);

        if (prevstate == FrontMenuState.Help)
        {
            // The glitch effect covers the panel swap: it runs for the seconds Enable returns,
            // then the panel is hidden.
            yield return new WaitForSeconds(GlitchFX.Enable());

            GlitchFX.Disable();

            Help.gameObject.SetActive(false);
        }
        else if (prevstate == FrontMenuState.Achievement)
        {
            yield return new WaitForSeconds(GlitchFX.Enable());

            GlitchFX.Disable();

            Achievement.gameObject.SetActive(false);
        }
        else
        {
            // From any other state there is no panel to hide, so only one frame passes before the
            // front panel shows.
            yield return new WaitForEndOfFrame();
        }

        Front.gameObject.SetActive(true);

        State = FrontMenuState.Front;
    }

    public void ShowHelp()
    {
        StartCoroutine("help");
    }

    IEnumerator help()
    {
        State = FrontMenuState.None;

        yield return new WaitForSeconds(GlitchFX.Enable());

        GlitchFX.Disable();

        Front.gameObject.SetActive(false);

        Help.gameObject.SetActive(true);

        ButtonBack.gameObject.SetActive(true);

        State = FrontMenuState.Help;
    }

    public void ShowAchievement()
    {
        StartCoroutine("achievement");
    }

    IEnumerator achievement()
    {
        State = FrontMenuState.None;

        yield return new WaitForSeconds(GlitchFX.Enable());

        GlitchFX.Disable();

        Front.gameObject.SetActive(false);

        Achievement.gameObject.SetActive(true);

        ButtonBack.gameObject.SetActive(true);

        State = FrontMenuState.Achievement;
    }

    public void RateGame()
    {
        StartCoroutine("rate");
    }

    IEnumerator rate()
	{
        State = FrontMenuState.None;

        StatePlayer.RateManager.RateGame();

        // The rate request gets a fixed one-second pause before the menu takes input again.
        yield return new WaitForSeconds(1.0f);

        State = FrontMenuState.Front;
    }
	
	/// <summary>
	/// Maps a back request to the current state. Front asks to exit, Help and Achievement return to
	/// Front, and Dialog or Credit close unless still loading. None and any other state do nothing.
	/// </summary>
	public void CommandBack()
	{
		switch(State)
		{
			case FrontMenuState.Front:
				ShowDialog(DialogFrontState.Exit);
				break;
			case FrontMenuState.Dialog:
				if(Dialog.State != DialogFrontState.Loading)
					CloseDialog();
				break;
            case FrontMenuState.Help:
                ShowFront();
                break;
            case FrontMenuState.Achievement:
                ShowFront();
                break;
			case FrontMenuState.Credit:
				if(Credit.State != CreditFrontState.Loading)
					CloseCredit();
				break;
		}
	}

    /// <summary>
    /// Refreshes every achievement by ID from 0 to TotalAchievement minus one. It then shows the
    /// notification at most once, when any achievement is still marked Unfinish but reports
    /// Completed.
    /// </summary>
    public void CheckAndShowAchievement()
    {
        for (int i = 0; i < AchID.TotalAchievement; i++)
        {
            PlayerData.AchievementManager.UpdateAchievement(i);
        }

        foreach(AchievementData achiev in PlayerData.AchievementManager.Achievements)
        {
            if(achiev.Status == AchievementStatus.Unfinish)
            {
                if(achiev.Completed)
                {
                    StatePlayer.AchievementNotification.ShowAchievements();
                    break;
                }
            }
        }
    }
}
