using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs in a file of the test run's own and a freshly loaded
/// example scene, and drives it with the example's commands; what the game prints is kept in log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "runner-tests-" + Environment.ProcessId + ".txt");
    readonly TextWriter console = Console.Out, consoleErrors = Console.Error;
    protected readonly StringWriter log = new StringWriter();
    readonly StringWriter errors = new StringWriter();

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        File.Delete(PrefsPath);
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Console.SetError(errors);
        Reload();
    }

    /// <summary>An exception in a script, which the engine only logs, fails the test.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(consoleErrors);
        Host.Clear();
        File.Delete(PrefsPath);
        Assert.Equal("", errors.ToString());
    }

    /// <summary>Loads the scene anew; PlayerPrefs stay as they are.</summary>
    protected static void Reload()
    {
        Host.Clear();
        Scene.Load();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    protected static GameObject Obj(string name) => Commands.Find(name);
    protected static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static bool Active(string name) => Commands.Find(name).activeSelf;
    protected static float Z(string name) => Commands.Find(name).transform.position.z;
    protected static _Player_PickUps Pickups => Get<_Player_PickUps>("Player");
    protected static float Fill(int slot) => _GameManager.Instance.fillBar[slot].fillAmount;

    /// <summary>How far the path moved toward the player during the commands (a part goes 150 ahead when it falls behind).</summary>
    protected static float PathMoved(params string[] commands)
    {
        float z = Z("parts1");
        Run(commands);
        return ((z - Z("parts1")) % 150 + 150) % 150;
    }

    /// <summary>Starts a round and runs one frame, so the player's Start has run.</summary>
    protected static void Play() => Run("click _GameManager PlayGame", "wait 0.1");
}
