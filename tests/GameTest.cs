using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: the example's scenes and its typed commands, with saved
/// preferences in a fresh file and the printed output kept.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "PlayerPrefs-test.txt");
        File.Delete(PlayerPrefs.path);
        Console.SetOut(output);
    }

    /// <summary>A new launch, with these key=value lines saved before it.</summary>
    protected static void Launch(params string[] saved)
    {
        if (saved.Length > 0)
            File.WriteAllLines(PlayerPrefs.path, saved);
        Scenes.Launch();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    protected static void EnterStage(int stage)
    {
        Launch();
        Run("frames 1", $"click Chapter{(stage + 11) / 12}Btn", "frames 1", $"click Stage_{stage}Btn", "frames 2");
    }

    /// <summary>Starts the run, collects both stars and waits for the clear.</summary>
    protected static void ClearStage() => Run("click StartBtn", "frames 1", "hit Ball Star1", "hit Ball Star2", "frames 32");

    protected static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
    protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected string Output => output.ToString();
    protected int Count(string text) => Output.Split('\n').Count(line => line.Contains(text));
}
