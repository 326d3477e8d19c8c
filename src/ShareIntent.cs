/*
 * Shares plain text through an Android ACTION_SEND intent launched from Unity's current activity,
 * carrying either a score or an invitation to get the app. Both methods take the same steps: build
 * the Intent through Unity's Java bridge, set the action and MIME type, attach the message as
 * EXTRA_TEXT, then start it.
 */
using UnityEngine;

public class ShareIntent
{
    public static void ShareScore(string score)
    {
        // The class handle is used only to read the static constants ACTION_SEND and EXTRA_TEXT.
        // The object is the intent instance that gets configured.
        AndroidJavaClass intentClassShareScore = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObjectShareScore = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the intent itself, so Call<AndroidJavaObject> matches their Java
        // return type. The returned reference is ignored.
        intentObjectShareScore.Call<AndroidJavaObject>("setAction", intentClassShareScore.GetStatic<string>("ACTION_SEND"));
        intentObjectShareScore.Call<AndroidJavaObject>("setType", "text/plain");
        intentObjectShareScore.Call<AndroidJavaObject>("putExtra", intentClassShareScore.GetStatic<string>("EXTRA_TEXT"), "I got score " + score + ". Beat me at https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");

        // startActivity has to run on an Activity, so the running Unity activity is read from
        // UnityPlayer's static field.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObjectShareScore);
    }

    // Share app using android intent
    public static void shareApp()
    {
        AndroidJavaClass intentClassShareApp = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObjectShareApp = new AndroidJavaObject("android.content.Intent");
        intentObjectShareApp.Call<AndroidJavaObject>("setAction", intentClassShareApp.GetStatic<string>("ACTION_SEND"));
        intentObjectShareApp.Call<AndroidJavaObject>("setType", "text/plain");
        // Same steps as ShareScore, but the message names Application.productName instead of a
        // score.
        intentObjectShareApp.Call<AndroidJavaObject>("putExtra", intentClassShareApp.GetStatic<string>("EXTRA_TEXT"), "Download " + Application.productName + " from https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObjectShareApp);
    }
}
