/*
 * Runs the agency level-up sequence: after an opening delay it shows the header and waits for a
 * click, then plays the unlocked item, vacation and funder panels one after another for whichever
 * reward types the current level has. State links the coroutine to Update: in Waiting a mouse
 * release advances the sequence, in Finished it goes back through the main menu manager. Disabling
 * the object marks it Finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogAgencyLvUp : MonoBehaviour
{
    public DialogState State;
    public AgencyLvUpHeader Header;
    public UnlockedItem Item;
    public UnlockedVacation Vacation;
    public UnlockedFunder Funder;
    /// <summary>
    /// Set by initShowVariables from the current level's rewards; each flag says whether its panel
    /// plays.
    /// </summary>
    bool _isitemshown = false;
    bool _isvacationshown = false;
    bool _isfundershown = false;

    void OnDisable()
    {
        State = DialogState.Finished;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (State == DialogState.Waiting)
            {
                // Moving off Waiting is what ends the wait loop in show.
                State = DialogState.Playing;
            }
            else if (State == DialogState.Finished)
            {
                StatePlayer.MainMenuManager.CommandBack();
            }
        }
    }

    public void Show()
    {
        // Set before activation so Update neither advances nor goes back until show reaches the
        // header.
        State = DialogState.Playing;
        initShowVariables();
        gameObject.SetActive(true);
        StartCoroutine("show");
    }

    IEnumerator show()
    {
        State = DialogState.Playing;
        // The header appears 1.86 seconds after show starts.
        yield return new WaitForSeconds(1.86f);
        Header.gameObject.SetActive(true);
        State = DialogState.Waiting;
        while (State == DialogState.Waiting)
        {
            yield return new WaitForEndOfFrame();
        }

        Header.gameObject.SetActive(false);
        // Each panel is awaited until its IsPlaying clears, so panels play strictly in item,
        // vacation, funder order and skipped ones cost no time.
        if (_isitemshown)
        {
            Item.Show();
            yield return new WaitForSeconds(0.1f);
            while (Item.IsPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        if (_isvacationshown)
        {
            Vacation.Show();
            yield return new WaitForSeconds(0.1f);
            while (Vacation.IsPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        if (_isfundershown)
        {
            Funder.Show();
            yield return new WaitForSeconds(0.1f);
            while (Funder.IsPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // A pending near-heat speech is cleared once heat is below the near-heat point.
        if (StatePlayer.NearHeatSpeech != null && StatePlayer.NearHeatSpeech != string.Empty 
            && PlayerData.Heat < PlayerData.NearHeatPoint)
        {
            StatePlayer.NearHeatSpeech = string.Empty;
        }

        State = DialogState.Finished;
    }

    void initShowVariables()
    {
        Item.gameObject.SetActive(false);
        Vacation.gameObject.SetActive(false);
        Funder.gameObject.SetActive(false);
        _isitemshown = false;
        _isvacationshown = false;
        _isfundershown = false;
        // Several rewards of one type still set a single flag; the panel itself lists each of
        // them.
        foreach (AgencyReward reward in PlayerData.Agency.AgencyLevels[PlayerData.Agency.CurrentLevel].Rewards)
        {
            if (reward.RewardType == AgencyRewardType.Item)
            {
                _isitemshown = true;
            }

            if (reward.RewardType == AgencyRewardType.Vacation)
            {
                _isvacationshown = true;
            }

            if (reward.RewardType == AgencyRewardType.Funder)
            {
                _isfundershown = true;
            }
        }
    }

    public void Close()
    {
        // Playing makes Update ignore clicks until the close animation ends.
        State = DialogState.Playing;
        StartCoroutine("close");
    }

    IEnumerator close()
    {
        State = DialogState.Playing;
        GetComponent<Animator>().Play("close");
        yield return new WaitForSeconds(0.25f);
        State = DialogState.Finished;
        gameObject.SetActive(false);
    }
}
