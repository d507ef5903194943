/*
 * Bridges to a Java activity singleton: Initialize caches the Unity activity and that singleton,
 * and the other calls post work to the UI thread through the activity. Calls made before
 * Initialize caches the singleton do nothing, since each checks it first.
 */
using UnityEngine;

public static class TOMPlugin
{
	static private AndroidJavaObject TOMActivity = null;
	static AndroidJavaObject UnityActivityContext;

	/// Init the plugin.
	public static void Initialize(bool debug)
	{
		// Repeated calls are skipped once the singleton is cached.
		if (TOMActivity == null)
		{
            AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            try {
                UnityActivityContext = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            finally { jclass.Dispose(); }

            AndroidJavaClass activity = new AndroidJavaClass("com.om.tom.TOMActivity");


            try {
                if (activity != null)
                {
                    TOMActivity = activity.CallStatic<AndroidJavaObject>("instance");
                    TOMActivity.Call("setContext", UnityActivityContext);

                    // Java-side initialization runs on the Android UI thread, with the debug flag
                    // passed in an argument array.
                    UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        object[] args = new object[] { debug };
                        TOMActivity.Call("Initialize", args);
                    }));
                }
            }
            finally { activity.Dispose(); }
		}
	}

	/// Open more games page.
	public static void MoreGames()
	{
		if (TOMActivity != null)
		{
			UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				TOMActivity.Call("MoreGames");
			}));
		}
	}

	/// Buy an in-app item.
	public static void BuyItem(string ALIAS, string DESCRIPTION)
	{
		if (TOMActivity != null)
		{
			// Alias and description are captured by the closure and passed as two arguments.
			UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				object[] args = new object[] { ALIAS, DESCRIPTION };
				TOMActivity.Call("BuyItem", args);
			}));
		}
	}
}
