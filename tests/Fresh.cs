using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins hold static state: tests run one at a time, each on a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
    public const float Step = 1f / 30f;

    // Loads the example's scene with only these prefs saved, and runs its first frame.
    public static void Load(int scene, params (string key, int value)[] prefs)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in prefs)
            PlayerPrefs.SetInt(key, value);
        UM_InAppPurchaseManager.Client = new UM_InAppClient();
        Host.running = true;
        SceneManager.LoadScene(scene);
        Host.Frame(Step);
    }

    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static int Pref(string key)
    {
        return SecurePlayerPrefs.GetInt(key, 0);
    }
}
