/*
 * Opens the game's store page on Android when tapped. A click plays the button sound, waits 0.3
 * seconds, then uses Unity's Java bridge to start an ACTION_VIEW intent from the current activity,
 * with a URI made of a prefix plus the package name. If the market: call throws, the http store
 * address is tried instead. _clicked blocks further clicks until three frames after the launch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonGetFullGame : MonoBehaviour, IPointerClickHandler
{
    private bool _clicked;

    /// <summary>
    /// Disabling stops a pending click, so the flag is cleared here; otherwise the button would
    /// stay locked when shown again.
    /// </summary>
    void OnDisable()
    {
        _clicked = false;
        StopAllCoroutines();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
        {
            _clicked = true;
            StartCoroutine("click");
        }
    }

    IEnumerator click()
    {
        _clicked = true;

        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        yield return new WaitForSeconds(.3f);
        rateAndroid();

        // Keeps _clicked set for three more frames, so taps in that span start no second launch.
        for (int i = 0; i < 3; i++)
            yield return new WaitForEndOfFrame();

        _clicked = false;
    }

    void rateAndroid()
    {
        //Launch Google play from the link
        try
        {
            androidOpenUri("market://details?id=");

        }
        catch
        {
            androidOpenUri("http://play.google.com/store/apps/details?id=");
        }
    }

    void androidOpenUri(string uri)
    {
        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
        string package = "com.example.app";
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The package name is appended to the given prefix, so each prefix becomes a full store
        // details URI.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", uri + package);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[2] { intentClass.GetStatic<string>("ACTION_VIEW"), uriObject });
        obj.Call("startActivity", intentObject);
    }

}
