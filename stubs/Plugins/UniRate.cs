// Stand-in for the UniRate "rate this app" plug-in. PromptIfNetworkAvailable, when the network
// check passes, asks the game for its own rate screen by sending PromptMessage to the object named
// PromptReceiver; the game answers with SendMessage("UniRateUserWantToRate" / "UniRateUserWantRemind").
// The rated version is kept in PlayerPrefs, so ratedThisVersion survives a restart.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public static bool NetworkAvailable = true;
    public static string AppVersion = "1.0";
    public static string StoreUrl = "market://details?id=app";
    public static string PromptReceiver = "UI Root";
    public static string PromptMessage = "PromptedForRating";
    public static int PromptCount, RemindCount;

    const string RatedKey = "UniRateRatedVersion";
    static UniRate mInstance;

    public static UniRate Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = GameObject.Find("UniRate");
                if (go == null) go = new GameObject("UniRate");
                mInstance = (UniRate)go.GetComponent(typeof(UniRate));
                if (mInstance == null) mInstance = (UniRate)go.AddComponent(typeof(UniRate));
            }
            return mInstance;
        }
    }

    public bool ratedThisVersion { get { return PlayerPrefs.GetString(RatedKey, "") == AppVersion; } }

    public void PromptIfNetworkAvailable()
    {
        if (!NetworkAvailable)
        {
            Debug.Log("UniRate: no network, no prompt");
            return;
        }
        PromptCount++;
        GameObject receiver = GameObject.Find(PromptReceiver);
        if (receiver != null) receiver.SendMessage(PromptMessage, SendMessageOptions.DontRequireReceiver);
    }

    public void UniRateUserWantToRate()
    {
        PlayerPrefs.SetString(RatedKey, AppVersion);
        Application.OpenURL(StoreUrl);
    }

    public void UniRateUserWantRemind()
    {
        RemindCount++;
        Debug.Log("UniRate: remind later");
    }
}
