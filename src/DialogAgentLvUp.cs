/*
 * Levels up an agent, charges the fee, saves agents and money, and shows the stat gains in a
 * dialog. IsPlaying blocks the closing click during the show and close animations; after that a
 * mouse release goes back through the main menu manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogAgentLvUp : MonoBehaviour
{
    public Text Level;
    public Text LethalityAmt;
    public Text StealthAmt;
    public Text BrainAmt;
    public Text CharmAmt;
    Animator _animator;
    public bool IsPlaying = true;

    void OnDisable()
    {
        IsPlaying = false;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && !IsPlaying)
        {
            StatePlayer.MainMenuManager.CommandBack();
        }
    }

    public void ShowAndLevelUp(AgentData agent)
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        IsPlaying = true;

        // Captured before the level-up so each label can show the gain.
        float oldBrain = agent.Stat.Brain;
        float oldCharm = agent.Stat.Charm;
        float oldStealth = agent.Stat.Stealth;
        float oldLethality = agent.Stat.Lethality;
        foreach (AgentData a in PlayerData.PlayerAgent)
        {
            // The player's entry is found by complete name and experience, not by reference; only
            // the first match is levelled and charged. With no match nothing is charged or saved,
            // yet the dialog still opens.
            if (a.GetCompleteName() == agent.GetCompleteName() && a.Exp == agent.Exp)
            {
                // The fee uses the level before levelling: level 3 with a price of 100 costs 300.
                PlayerData.Money -= a.Level * PlayerData.Settings.AgentLevelUpPrice;
                AgentUtility.LevelUp(a);
                SaveGameManager.SavePlayerAgent();
                SaveGameManager.SaveMoney();

                Level.text = "Level " + a.Level + " " + a.Job;
                BrainAmt.text = "+" + (a.Stat.Brain - oldBrain);
                CharmAmt.text = "+" + (a.Stat.Charm - oldCharm);
                StealthAmt.text = "+" + (a.Stat.Stealth - oldStealth);
                LethalityAmt.text = "+" + (a.Stat.Lethality - oldLethality);
                StatePlayer.MainMenuManager.CanvasOver.Money.UpdateText();
                // Only a locked The47 is updated, and the notice shows only if this
                // update completes it.
                if (PlayerData.AchievementManager.Achievements[AchID.The47].Status ==
                             AchievementStatus.Locked)
                {
                    PlayerData.AchievementManager.UpdateAchievement(AchID.The47);
                    if (PlayerData.AchievementManager.Achievements[AchID.The47].Completed)
                    {
                        StatePlayer.AchievementNotification.ShowAchievements();
                    }
                }
                break;
            }
        }

        gameObject.SetActive(true);
        StartCoroutine("show");
    }

    IEnumerator show()
    {
        IsPlaying = true;
        _animator.Play("show");
        // Clicks stay blocked for the 2 seconds of the show animation.
        yield return new WaitForSeconds(2f);
        IsPlaying = false;
    }

    public void Close()
    {
        StartCoroutine("close");
    }

    IEnumerator close()
    {
        IsPlaying = true;
        _animator.Play("close");
        yield return new WaitForSeconds(0.3f);
        IsPlaying = false;
        gameObject.SetActive(false);
    }
}
