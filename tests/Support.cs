using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as `dotnet run --project host` does and feeds it commands.</summary>
public static class Game
{
    public static readonly Dictionary<string, string> Prices = new Dictionary<string, string> { { "art_1", "$0.99" }, { "art_5", "$2.99" } };

    /// <summary>A fresh start; prefs live in a temporary file, set beforehand by <paramref name="prefs"/>.</summary>
    public static string Start(Action prefs = null, string file = null, int seed = 7)
    {
        file ??= Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".json");
        if (prefs != null)
        {
            PlayerPrefs.Load(file);
            prefs();
            PlayerPrefs.Save();
        }
        // Statics of the scripts start as in a new process.
        adsUnity.IMA_rewardVideo = false; adsUnity.No_ads = 0; Loading.isFocus1 = false; MiniGames.OpenMiniPanel = false; Ui.OpenPanel = false;
        Soap.KOlkoBalonceta = 0; DragFood._canEat = false; SwitchScript.noMoreLevels = false; ObstacleScript.generated = false;
        HappinesMiniGames.ValueAdd = 0; Stroksi.StrokaLevel = 0; Time.timeScale = 1;
        Host.output = new StringWriter();
        Host.Start(file, Prices);
        UnityEngine.Random.InitState(seed);
        return file;
    }

    /// <summary>A temporary folder for the prefs files, removed when the tests end.</summary>
    private static readonly string Folder = MakeFolder();
    private static string MakeFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "pet-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(dir);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(dir, true); } catch (IOException) { } };
        return dir;
    }

    public static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));

    public static GameObject Go(string name) => GameObject.Find(name) ?? throw new Exception("no active " + name);
    public static T Get<T>(string name) => Go(name).GetComponent<T>();

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.Frame)
        {
            if (condition()) return true;
            Engine.RunFrame(Host.Frame);
        }
        return condition();
    }

    /// <summary>The phone's clock in the seconds PlayerManager counts.</summary>
    public static int Now() => Seconds(DateTime.Now);
    public static int Seconds(DateTime t) => (int)(t - new DateTime(2020, 1, 1)).TotalSeconds;

    /// <summary>
    /// From rest, lets the object go off its start, grabs it again at once and holds it still for a
    /// few frames: the farthest it moved while held.
    /// </summary>
    public static float MovedWhileRegrabbed(string name, string to)
    {
        Run("wait 1", "drag " + name + " " + to + " 0.2");
        var go = Go(name);
        Vector3 held = go.transform.position, p = Camera.main.WorldToScreenPoint(held);
        Input.SetPointer(p.x, p.y);
        Input.Press();
        Engine.Send(go, "OnMouseDown");
        float moved = 0;
        for (int i = 0; i < 5; i++)
        {
            Engine.Send(go, "OnMouseDrag");
            Engine.RunFrame(Host.Frame);
            moved = Math.Max(moved, Vector3.Distance(held, go.transform.position));
        }
        Input.Release();
        Engine.Send(go, "OnMouseUp");
        Run("wait 1");
        return moved;
    }

    /// <summary>Prefs of a pet saved awake just now with every need at 50: its light switch starts on.</summary>
    public static void SavedAwake()
    {
        PlayerPrefs.SetInt("firstLaunch", 1);
        PlayerPrefs.SetInt("isAwake", 1);
        PlayerPrefs.SetInt("timeOnSave", Now());
        foreach (var need in new[] { "playValue", "eatValue", "wcValue", "sleepValue" }) PlayerPrefs.SetFloat(need, 50);
    }

    public static int Coins => PlayerPrefs.GetInt("coins", 50);
    public static List<string> Calls => AndroidJavaObject.calls;
}
