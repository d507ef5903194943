/*
 * Connects a Unity game to a Java sharing component. WCOMPlugin keeps static handles to the
 * current Unity activity and to the object returned by WCOMActivity.instance(). WCOMCallback turns
 * messages sent back from native code into a static C# event. Initialize must run first: until it
 * sets WCOMActivity, every send method does nothing and both query methods return false. The send
 * methods pack their arguments into an object array and post the Java call to the activity's UI
 * thread with runOnUiThread. The two boolean queries call the Java object directly on the caller's
 * thread.
 */
using System;
using UnityEngine;

public class WCOMCallback : MonoBehaviour
{
    /// <summary>
    /// Handler signature for OnShare; the message string is passed through unchanged.
    /// </summary>
    public delegate void WCOMAction(String message);

    // Event
    public static event WCOMAction OnShare;

    // This method is called from native side
    public void Buy(String message)
    {
        // The event is raised only when at least one handler is subscribed; otherwise the message
        // is dropped.
        if (OnShare != null)
        {
            OnShare(message);
        }
    }
}


public class WCOMPlugin : MonoBehaviour
{


    static AndroidJavaObject UnityActivityContext;
    static AndroidJavaObject WCOMActivity = null;

    public static void Initialize(string APP_ID)
    {

        // Once the Java object exists, repeated calls do nothing, so the APP_ID from the first
        // successful call stays in use.
        if (WCOMActivity == null)
        {

            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                UnityActivityContext = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaClass customPlayer = new AndroidJavaClass("com.om.wcom.WCOMActivity"))
            {
                if (customPlayer != null)
                {
                    WCOMActivity = customPlayer.CallStatic<AndroidJavaObject>("instance");
                    // The activity is passed as context before the Initialize call with the app
                    // id.
                    WCOMActivity.Call("setContext", UnityActivityContext);
                    WCOMActivity.Call("Initialize", APP_ID);
                }
            }

        }
    }

    public static void ShowMessage(string message)
    {
        if (WCOMActivity != null)
        {
            // The lambda captures message, and the Java call runs later on the UI thread, so this
            // method returns before ShowMessage has run.
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                WCOMActivity.Call("ShowMessage", message);
            }));
        }
    }


    public static void SendStatus(string status, bool timeline)
    {
        if (WCOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {


            // Arguments are passed by position: the status text first, then the timeline flag.
            object[] parameters = new object[2];
            parameters[0] = status;
            parameters[1] = timeline;


            WCOMActivity.Call("SendStatus", parameters);
            }));
        }
    }

    public static void SendImage(string path, bool timeline)
    {
        if (WCOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                object[] parameters = new object[2];
            parameters[0] = path;
            parameters[1] = timeline;


            WCOMActivity.Call("SendImage", parameters);
            }));
        }
    }

    public static void SendScreenshot(bool timeline)
    {

        // The file name is fixed, so each call writes to the same name. The path handed to Java is
        // built from persistentDataPath plus that name and sent through the same SendImage method.
        Application.CaptureScreenshot("test.jpg");
        string screenshotPath = Application.persistentDataPath + "/" + "test.jpg";
        if (WCOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                object[] parameters = new object[2];
            parameters[0] = screenshotPath;
            parameters[1] = timeline;


            WCOMActivity.Call("SendImage", parameters);
            }));
        }
    }

    public static void SendLink(string url, string title, string description, string thumbPath, bool isTimeline)
    {
        if (WCOMActivity != null)
        {
            UnityActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                // The Java SendWeb method takes five arguments by position: url, title,
                // description, thumbnail path and timeline flag.
                object[] parameters = new object[5];
            parameters[0] = url;
            parameters[1] = title;
            parameters[2] = description;
            parameters[3] = thumbPath;
            parameters[4] = isTimeline;

            WCOMActivity.Call("SendWeb", parameters);
            }));
        }
    }


    public static bool isTimelineSupported()
    {
        bool result = false;
        if (WCOMActivity != null)
        {
            // Unlike the send methods, this calls Java at once on the current thread and returns
            // its boolean result.
            result = WCOMActivity.Call<bool>("isTimelineSupported");
        }
        return result;
    }

    public static bool WeChatExist()
    {
        bool result = false;
        if (WCOMActivity != null)
        {
            result = WCOMActivity.Call<bool>("WeChatExist");
        }
        return result;
    }
}
