/*
 * Checks that the game boots through its scenes, writes an encoded save, picks a language and
 * fills in the main screen, by driving a GameRun and the Host frame by frame. Each test starts
 * from a new GameRun; passing an earlier run's Dir to the constructor boots again over that run's
 * saved files, which is how the save and language tests check what a later launch reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, save, language, main screen.</summary>
public class StartTests
{
    [Fact]
    public void BootGoesThroughLoadingToGame_AndGameWithoutLoaderGoesBack()
    {
        new GameRun();
        Host.LoadScene(0);
        // The list gets a name only when the active scene changes, so the assertion checks the
        // order of transitions and not just the final scene.
        var scenes = new List<string> { Host.ActiveSceneName };
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            if (scenes[scenes.Count - 1] != Host.ActiveSceneName) scenes.Add(Host.ActiveSceneName);
        }
        // Scene 0 is "Fake"; within 60 frames boot must pass through "Loading" before reaching
        // "Game".
        Assert.Equal(new[] { "Fake", "Loading", "Game" }, scenes);

        new GameRun();
        // Opening "Game" directly on a fresh run must bounce to "Loading" after one frame.
        Host.LoadScene("Game");
        Host.Frame();
        Assert.Equal("Loading", Host.ActiveSceneName);
    }

    [Fact]
    public void SaveIsWrittenEncrypted_SavedOnPauseAndQuit_ReadBack_AndDeleteStopsIt()
    {
        var game = new GameRun().Boot();
        string file = Path.Combine(game.Dir, "PlayerData.data");
        // The save file must hold only uppercase hex digits, so readable data in the file fails
        // the test.
        Assert.Matches("^[0-9A-F]+$", File.ReadAllText(file));

        // The close time is first saved as 1 January 2000, so a later year in the file proves the
        // pause wrote a fresh close time.
        SaveOldCloseTime();
        Host.Pause();
        Assert.True(Saved().CloseTime.Year > 2000);
        Host.Resume();
        // Money is changed on the running GameMainSystem just before Quit; the reboot below shows
        // 1.23K only if quitting saved it.
        SingletonMono<GameMainSystem>.Instance.Money = 1234;
        SaveOldCloseTime();
        Host.Quit();
        Assert.True(Saved().CloseTime.Year > 2000);

        new GameRun(game.Dir).Boot();
        Assert.Equal("1.23K", GameRun.Text("GameMainSystem.TextMoney"));

        GameRun.Data.DeleteData();
        // After DeleteData, quitting must not write the file again.
        Host.Quit();
        Assert.False(File.Exists(file));
    }

    private static void SaveOldCloseTime()
    {
        GameRun.Data.CloseTime = new DateTime(2000, 1, 1);
        GameRun.Data.SaveData();
    }

    private static PlayerDataSystem Saved()
    {
        // Reads the file into a separate PlayerDataSystem, so the check sees what is on disk and
        // not the running instance.
        var saved = new PlayerDataSystem();
        saved.LoadData();
        return saved;
    }

    [Fact]
    public void FirstRunTakesSystemLanguage_LaterRunsKeepIt()
    {
        // LANG is process-wide, so its old value is restored in finally even when an assertion
        // fails.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // "zh" selects ZH_TW; a later boot over the same Dir with Japanese LANG keeps that
            // text, while a fresh boot with Swedish LANG falls back to EN.
            Environment.SetEnvironmentVariable("LANG", "zh");
            var game = new GameRun().Boot();
            Assert.Equal(Language.ZH_TW, PlayerPrefsManager.NowLanguage);
            string zh = Tutorial();

            Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
            new GameRun(game.Dir).Boot();
            Assert.Equal(zh, Tutorial());

            Environment.SetEnvironmentVariable("LANG", "sv_SE.UTF-8");
            new GameRun().Boot();
            Assert.Equal(Language.EN, PlayerPrefsManager.NowLanguage);
            Assert.NotEqual(zh, Tutorial());
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    private static string Tutorial() => GameRun.Text("NoobSystem.TextLocalizationNowStep");

    [Fact]
    public void MainScreenShowsLevelExpAndShortNumbers()
    {
        var game = new GameRun().Save(d =>
        {
            d.Level = 3;
            d.Exp = 20;
            d.Money = 1234;
            d.Daimond = 12345;
            d.Seed = new BigNumber.StdBigNumber("1234567890123456");
            d.CloudEndTime = DateTime.Now.AddSeconds(3910);
        }).OpenGame();

        Assert.Equal("3", GameRun.Text("GameMainSystem.TextLevel"));
        Slider exp = Host.Find("GameMainSystem.SliderExp").GetComponent<Slider>();
        Assert.Equal(20f, exp.value);
        // At level 3 with 20 exp, the slider shows 20 out of a maximum of 63.
        Assert.Equal(63f, exp.maxValue);
        // Examples of the short format: 1234 becomes 1.23K, 12345 becomes 12.3K, and the 16-digit
        // seed becomes 1.23aa.
        Assert.Equal("1.23K", GameRun.Text("GameMainSystem.TextMoney"));
        Assert.Equal("12.3K", GameRun.Text("GameMainSystem.TextDaimond"));
        Assert.Equal("1.23aa", GameRun.Text("GameMainSystem.TextSeed"));
        // 3910 seconds is 1h 05m 10s; the pattern accepts only 00 to 09 seconds, so at least one
        // second must pass before the text is read.
        Assert.Matches(@"^1h 05m 0\ds$", GameRun.Text("GameMainSystem.TextBullhornTime"));
    }
}
