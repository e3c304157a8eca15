/*
 * Queues achievements that are completed but still Locked, and shows them one at a time through
 * the AchNotif popup. Awake registers this instance in StatePlayer and OnDestroy clears that
 * reference. ShowAchievements adds new entries without duplicates and starts the coroutine only
 * when none is running. The coroutine handles the head of the queue and re-reads the count after
 * each item, so entries added during a popup are picked up by the same run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchNotifManager : MonoBehaviour
{
    public AchNotif Notification;

    public bool IsPlaying = false;

    private List<AchievementData> _queue = new List<AchievementData>();

    void Awake()
    {
        StatePlayer.AchievementNotification = this;
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        StatePlayer.AchievementNotification = null;
    }

    public void ShowAchievements()
    {
        print("show achievement");
        foreach (AchievementData ad in PlayerData.AchievementManager.Achievements)
        {
            print(ad.Name + ">>" + ad.CurrentProgress + "/" + ad.MaxProgress + ": " + ad.Completed);
            // isOnQueue keeps an achievement from being added twice while it waits or is on
            // screen.
            if (ad.Completed && ad.Status == AchievementStatus.Locked && !isOnQueue(ad.ID))
            {
                _queue.Add(ad);
            }
        }

        if (!IsPlaying)
        {
            if (_queue.Count > 0)
            {
                StartCoroutine("show");
            }
        }
        print("queue: " + _queue.Count);
    }

    private bool isOnQueue(int achievementID)
    {
        bool result = false;
        foreach (AchievementData ad in _queue)
        {
            if (ad.ID == achievementID)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    IEnumerator show()
    {
        IsPlaying = true;
        // The loop runs while the queue is non-empty. IsPlaying stays true throughout, so later
        // calls only append to the queue.
        int queuecount = _queue.Count;

        while (queuecount > 0)
        {
            // The head is marked complete as its popup starts, before any waiting.
            PlayerData.AchievementManager.SetAchievementComplete(_queue[0].ID);
            yield return new WaitForSeconds(Notification.Show(_queue[0]));
            yield return new WaitForSeconds(0.5f);
            // The head is removed only after its popup and the extra 0.5 s, so isOnQueue still
            // finds it while it is displayed.
            _queue.RemoveAt(0);
            queuecount = _queue.Count;
        }

        IsPlaying = false;
    }
}
