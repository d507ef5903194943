/*
 * Starts and drives an ad component on the Java side through static handles to the current Unity
 * activity and to the object returned by WOMActivity.instance(). IntializeAdsSDK sets both handles
 * once and posts the initializeWOM call to the UI thread. The other methods do nothing until that
 * handle exists; otherwise they also post their call to the UI thread.
 */
using UnityEngine;

public static class WOMPlugin
{



    static AndroidJavaObject UnityActivityContext;
    static AndroidJavaObject WOMActivity = null;
    public static void IntializeAdsSDK(string APP_ID, string SECRET_KEY, string INTERSTITIAL)
    {
        // Only the first call does any work; later calls with different keys are ignored.
        if (WOMActivity == null)
        {

            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                UnityActivityContext = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaClass customPlayer = new AndroidJavaClass("com.om.wom.WOMActivity"))
            {
                if (customPlayer != null)
                {
                    WOMActivity = customPlayer.CallStatic<AndroidJavaObject>("instance");
                    WOMActivity.Call("setContext", UnityActivityContext);
                    // Setup with the three keys is queued on the UI thread, so this method can
                    // return before initializeWOM has run.
                    UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                        object[] parameters = new object[3];
                        parameters[0] = APP_ID;
                        parameters[1] = SECRET_KEY;
                        parameters[2] = INTERSTITIAL;
                        WOMActivity.Call("initializeWOM", parameters);
                    }));
                }
            }

        }
    }

    /// <summary>
    /// Posts the same openInterstitial call that OpenInsterstitial posts.
    /// </summary>
    public static void PrintMessage()
    {
        if (WOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                WOMActivity.Call("openInterstitial");
            }));

        }
    }
    public static void OpenAppWall(string APP_WALL)
    {
        if (WOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                // The app wall id is sent as the only argument.
                object[] parameters = new object[1];
                parameters[0] = APP_WALL;
                WOMActivity.Call("openAppWall", parameters);
            }));

        }
    }
    public static void OpenInsterstitial()
    {
        if (WOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                WOMActivity.Call("openInterstitial");
            }));

        }
    }
}
