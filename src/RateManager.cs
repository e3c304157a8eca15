/*
 * Opens the app's store page on Android with an ACTION_VIEW intent built from the running
 * activity's package name. It tries the market scheme first and falls back to the Play Store web
 * address if that throws. Each failure's exception text is added to DebugMessage, which the class
 * never clears.
 */
using UnityEngine;

public class RateManager {
	public string DebugMessage = string.Empty;

	public RateManager() {
	}

	public void RateGame() {
		rateAndroid();
	}

	private void rateAndroid() {
		try {
			androidOpenUri("market://details?id=");
		} catch (System.Exception ex1) {
			addDebugMessage("ERROR1: " + ex1.ToString());
			try {
				androidOpenUri("http://play.google.com/store/apps/details?id=");
			} catch (System.Exception ex) {
				addDebugMessage("ERROR2: " + ex.ToString());
			}
		}
	}

	private void androidOpenUri(string uri) {
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = ajc.GetStatic<AndroidJavaObject> ("currentActivity");

		string packageName = context.Call<string>("getPackageName");

		AndroidJavaClass androidUri = new AndroidJavaClass("android.net.Uri");

		// The package name is appended to the prefix, so the id parameter names the running app.
		AndroidJavaObject uriObject = androidUri.CallStatic<AndroidJavaObject>("parse", uri+packageName);

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", 
			intentClass.GetStatic<string>("ACTION_VIEW"), uriObject);
		context.Call("startActivity", intentObject);
	}

	private void addDebugMessage(string message) {
		// Every message, including the first, is preceded by a newline.
		DebugMessage = DebugMessage + "\n" + message;
	}
}
