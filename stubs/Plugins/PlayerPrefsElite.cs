// Stand-in for PlayerPrefs Elite (encrypted PlayerPrefs): values go to the ordinary PlayerPrefs,
// where the game reads them back with PlayerPrefs.GetString.
using UnityEngine;

public static class PlayerPrefsElite
{
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
