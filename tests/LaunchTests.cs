using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    [Fact]
    public void StageClearManagerLoadsSavedClears()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(PlayerPrefs.path, new[] { "S5C=1", "S12FC=1" });
        Engine.Begin(new (string, Action)[] { ("MainMenu", () => new GameObject("StageClearManager").AddComponent<StageClearManager>()) });
        Assert.Equal(1, StageClearManager.S5C);
        Assert.Equal(0, StageClearManager.S6C);
        Assert.Equal(1, StageClearManager.S12FC);
    }
}
