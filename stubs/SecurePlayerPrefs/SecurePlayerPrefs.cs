// Stand-in for the SecurePlayerPrefs save plug-in: plain ints kept in PlayerPrefs.
using UnityEngine;

public static class SecurePlayerPrefs
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
