/*
 * Relays two requests as events: a game-mode check and opening the store page. Each call invokes
 * its event's subscribers, or does nothing when none are attached.
 */
using UnityEngine;
using System;

public class WPManager
{
    public event Action OnModeRequest;
    public event Action OnFullBuyRequest;

    public WPManager()
    {

    }

    public void CheckGameMode()
    {
        if (OnModeRequest != null)
        {
            OnModeRequest();
        }
    }

    public void OpenMarketPage()
    {
        if (OnFullBuyRequest != null)
        {
            OnFullBuyRequest();
        }
    }
}
