/*
 * Static helpers that reach Android from Unity through AndroidJavaClass and AndroidJavaObject.
 * nativeShare launches a plugin activity with a share intent. requestForUserInfo creates the
 * plugin's Java GooglePlus object and asks it for the user's email. Both methods fetch the current
 * Unity activity on every call and store it in the static fields.
 */
using UnityEngine;

public class GooglePlusPlugin {
	
	private static AndroidJavaClass unity;
	private static AndroidJavaObject currentActivity;
	private static AndroidJavaClass googlePlusClass;
	private static AndroidJavaObject googlePlusObject;


    private static string shareURI = "https://www.facebook.com/TimeRunnerTheGame";

	public static void nativeShare(string shareText)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		unity = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		currentActivity = unity.GetStatic<AndroidJavaObject>( "currentActivity");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplication").Call<AndroidJavaObject>("getApplicationContext");

		// The intent names an explicit activity class and carries three extras: the share text,
		// the fixed share link, and type "share".
		intentObject = intentObject.Call<AndroidJavaObject>("setClassName","com.evronia.timerunner","com.plugin.googleplus.GoogleActivity");
        intentObject = intentObject.Call<AndroidJavaObject> ("putExtra", "ShareString", shareText);
        intentObject = intentObject.Call<AndroidJavaObject> ("putExtra", "ShareURI", shareURI);
        intentObject = intentObject.Call<AndroidJavaObject> ("putExtra", "type", "share");

		// Started from the current Unity activity, so the share screen opens over the game.
		currentActivity.Call ("startActivity", intentObject);
	}

	public static void requestForUserInfo()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		unity = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		currentActivity = unity.GetStatic<AndroidJavaObject>( "currentActivity");


        MyDebug.Log("::::::::::::::::::::::::::::::::: requestForEmailIds ");


        AndroidJavaObject lGooglePlusPlugin = new AndroidJavaObject("com.plugin.googleplus.GooglePlus");

        MyDebug.Log("::::::::::::::::::::::::::::::::: found " + lGooglePlusPlugin);


        // init receives the current activity before tryGettingEmail is called; nothing is returned
        // to the caller here.
        lGooglePlusPlugin.Call("init", currentActivity);
        
        MyDebug.Log("::::::::::::::::::::::::::::::::: init ");
       
        lGooglePlusPlugin.Call("tryGettingEmail");


        MyDebug.Log(":::::::::::::::::::::::::::::::::  tryGettingEmail");
	}
}
