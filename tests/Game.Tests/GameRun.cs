using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One game run for a test: a reset engine and game, a fresh save folder and the scene list.
/// </summary>
public class GameRun
{
    public readonly string Dir;

    /// <summary>A new run; pass the folder of an earlier run to carry on from its save.</summary>
    public GameRun(string dir = null)
    {
        Dir = dir ?? Path.Combine(Path.GetTempPath(), "zoo-test-" + Guid.NewGuid().ToString("N"));
        Host.Reset();
        Singleton<PlayerDataSystem>.Instance = null;
        PlayerPrefsManager.LastPageName = string.Empty;
        PlayerPrefsManager.IsLoading = false;
        PlayerPrefsManager.IsDelete = false;
        PlayerPrefsManager.DoubleSpeedEarn = new BigNumber.StdBigNumber();
        PlayerPrefsManager.SeedBack = new BigNumber.StdBigNumber();
        PlayerPrefsManager.IsBackFromWildRelease = false;
        Host.DataPath = Dir;
        Scenes.Register();
    }

    public static PlayerDataSystem Data => Singleton<PlayerDataSystem>.Instance;

    /// <summary>Writes a save as the test sets it, then drops it so the game reads it back.</summary>
    public GameRun Save(Action<PlayerDataSystem> set)
    {
        Singleton<PlayerDataSystem>.Instance = null;
        set(Data);
        Data.SaveData();
        Singleton<PlayerDataSystem>.Instance = null;
        return this;
    }

    /// <summary>Starts as the player does: scene 0, then the loader.</summary>
    public GameRun Boot(float seconds = 1f)
    {
        Host.LoadScene(0);
        return Run(seconds);
    }

    /// <summary>Opens the Game scene as the loader leaves it (the save read, IsLoading set).</summary>
    public GameRun OpenGame(float seconds = 1f)
    {
        Data.LoadData();
        PlayerPrefsManager.IsLoading = true;
        Host.LoadScene("Game");
        return Run(seconds);
    }

    public GameRun Run(float seconds)
    {
        Host.Run(seconds);
        return this;
    }

    public GameRun Tap(string name, float seconds = 0.5f)
    {
        Assert.True(Host.Tap(name), name + " is not there");
        return Run(seconds);
    }

    public static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

    /// <summary>A new run over a save past the tutorial, changed as the test sets it.</summary>
    public static GameRun Cleared(Action<PlayerDataSystem> set = null) =>
        new GameRun().Save(d => { d.NoobStep = NoobStepName.Clear; set?.Invoke(d); });

    /// <summary>What the game logs while act runs.</summary>
    public static string Log(Action act)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
