using UnityEngine;

public class ShareManager
{
    public string ScreenShootName = "MissionUnpossible.jpg";
    public bool ShareFlag = false;

    public ShareManager()
    {
    }

    public void ShareScreenshot()
    {
        // This always takes the Android route; there is no platform check here.
        share_android();
    }

    private void share_android()
    {
        ShareFlag = true;
        // The capture is written asynchronously at the end of the frame; the caller captures a
        // frame ahead, so the intent finds the file.
        Application.CaptureScreenshot(ScreenShootName);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // setAction, putExtra and setType return the Intent itself, so each is called with an
        // AndroidJavaObject result.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // This path has to match where CaptureScreenshot puts a bare file name, which on mobile is
        // persistentDataPath.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/" + ScreenShootName);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        // The flag clears as soon as startActivity returns, not when the user finishes sharing.
        ShareFlag = false;
    }
}
