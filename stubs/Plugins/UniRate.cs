// Stand-in for the UniRate "rate this app" plug-in. PromptIfNetworkAvailable asks the game for its
// own rate screen by sending PromptedForRating to "UI Root"; the game answers with
// SendMessage("UniRateUserWantToRate" / "UniRateUserWantRemind"). The rated version is kept in
// PlayerPrefs, so ratedThisVersion survives a restart.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public const string StoreUrl = "market://details?id=app";

    const string RatedKey = "UniRateRatedVersion", AppVersion = "1.0";
    static UniRate mInstance;

    public static UniRate Instance
    {
        get
        {
            if (mInstance == null) mInstance = (UniRate)new GameObject("UniRate").AddComponent(typeof(UniRate));
            return mInstance;
        }
    }

    public bool ratedThisVersion { get { return PlayerPrefs.GetString(RatedKey, "") == AppVersion; } }

    public void PromptIfNetworkAvailable()
    {
        GameObject receiver = GameObject.Find("UI Root");
        if (receiver != null) receiver.SendMessage("PromptedForRating", SendMessageOptions.DontRequireReceiver);
    }

    public void UniRateUserWantToRate()
    {
        PlayerPrefs.SetString(RatedKey, AppVersion);
        Application.OpenURL(StoreUrl);
    }

    public void UniRateUserWantRemind()
    {
        Debug.Log("UniRate: remind later");
    }
}
