/*
 * Drives the main Game scene through GameRun. Each fact writes a save, opens the scene, taps
 * objects by name and advances the clock, then checks texts, saved data, open popups, scheduled
 * reminders and the first music source. The helpers AwayPopup, UseBullhorn, UseMonkey and
 * OpenWithTestMode set Host flags or re-register scenes between Save and OpenGame, so the flag is
 * in place when the scene starts. Ad outcomes are forced with HZIncentivizedAd.SetFetchFailed, and
 * console output is read through GameRun.Log.
 */
using System;
using System.IO;
using System.Linq;
using BigNumber;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

/// <summary>Level, music, reminders, boosts, popups and services of the main screen.</summary>
public class MainScreenTests
{
    [Fact]
    public void LevelUp_GivesDiamondsAndBanner_ThirdLevelAsksToRate_AGainOverTwoLevelsPaysEachRequirement()
    {
        // The save starts at level 2 with 55 experience and one animal. Opening add-count mode and
        // tapping the first add button must give enough experience to reach level 3. The checks
        // then expect 15 diamonds and the level-up banner lowered to y -100.
        var game = GameRun.Cleared(d => { d.Level = 2; d.Exp = 55; d.Money = 1000; d.AnimalObject[0] = new AnimalObject(1000001); }).OpenGame();
        game.Tap("GameUIButton.GameObjectButtonShowAddCount").Tap("ZooGroup.GameObjectAddButtons[0]");

        Assert.Equal("3", GameRun.Text("GameMainSystem.TextLevel"));
        Assert.Equal("15", GameRun.Text("GameMainSystem.TextDaimond"));
        Assert.Equal(new Vector2(0, -100), Rect("GameMainSystem.RectTransformLevelUpGroup").anchoredPosition);

        // By 3.5 seconds after reaching the third level, the rate popup is expected to be open.
        game.Run(3.5f);
        Assert.True(PopupPageRate.Instance.IsOpen);
        // The yes button is expected to log an OpenURL to the store page for
        // Application.identifier, set IsRate and close the popup.
        string log = GameRun.Log(() => game.Tap("PopupPageRate.GameObjectButtonYes"));
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, log);
        Assert.True(PlayerPrefsManager.IsRate);
        Assert.False(PopupPageRate.Instance.IsOpen);

        // Several levels are gained in one load: 200 experience from level 1 pays 50, 56 and 63
        // for three levels. That reaches level 4 and leaves 200 - 169 = 31.
        GameRun.Cleared(d => { d.Level = 1; d.Exp = 200; }).OpenGame();
        Assert.Equal("4", GameRun.Text("GameMainSystem.TextLevel"));
        Assert.Equal(200u - 50 - 56 - 63, GameRun.Data.Exp);
    }

    [Fact]
    public void Music_TrackAndVolumeFollowTheBoost_StoredMuteAppliedAtStart()
    {
        // The boost runs for another hour. IsMuteBGM is set after the save is written, so it is
        // already stored when the scene opens.
        var muted = GameRun.Cleared(d => d.CloudEndTime = DateTime.Now.AddHours(1));
        PlayerPrefsManager.IsMuteBGM = true;
        muted.OpenGame();
        // With the boost running, the track is Celebrate at volume 0.9. The stored mute is applied
        // at start, so the source does not play.
        Assert.Equal("Celebrate", Bgm.clip.name);
        Assert.Equal(0.9f, Bgm.volume);
        Assert.True(Bgm.mute);
        Assert.False(Bgm.isPlaying);

        // With no boost, the track is Common at full volume and is playing.
        GameRun.Cleared().OpenGame();
        Assert.Equal("Common", Bgm.clip.name);
        Assert.Equal(1f, Bgm.volume);
        Assert.True(Bgm.isPlaying);
    }

    [Fact]
    public void Reminders_ScheduledOnPause_CancelledWhenFocusReturns()
    {
        // The end time is kept so the boost reminder can be compared with it.
        DateTime end = DateTime.Now.AddHours(2);
        GameRun.Cleared(d => d.CloudEndTime = end).OpenGame();
        Host.Pause();
        // The collection is fetched before Resume. The final Assert.Empty expects Resume to empty
        // this same collection.
        var scheduled = Manager.Instance.Scheduled;
        Assert.Equal(new[] { 0, 1, 2 }, scheduled.Keys.OrderBy(k => k));
        // Reminder 0 is due about a day after the pause, and reminder 1 at the boost's end. Near
        // allows 5 seconds either way.
        Assert.True(Near(DateTime.Now.AddHours(24), scheduled[0].Time));
        Assert.True(Near(end, scheduled[1].Time));
        Host.Resume();
        Assert.Empty(scheduled);
    }

    [Fact]
    public void ReminderRules_DailyAtNextNoonOnlyAfterTutorial_BoostOnlyWhileRunning_NoneInWindowsEditor()
    {
        GameRun.Cleared().OpenGame();
        // Quitting also schedules reminders. Reminder 2 falls at 12:00 within the next day.
        // Reminder 1 is missing because no boost is running.
        Host.Quit();
        DateTime daily = Manager.Instance.Scheduled[2].Time;
        Assert.Equal(new TimeSpan(12, 0, 0), daily.TimeOfDay);
        Assert.InRange(daily, DateTime.Now, DateTime.Now.AddDays(1));
        Assert.False(Manager.Instance.Scheduled.ContainsKey(1));

        // The save is still in the tutorial, so only reminder 0 is scheduled.
        new GameRun().Save(d => d.NoobStep = NoobStepName.Collect_21M_Money).OpenGame();
        Host.Pause();
        Assert.Equal(new[] { 0 }, Manager.Instance.Scheduled.Keys);

        var editor = GameRun.Cleared(d => d.CloudEndTime = DateTime.Now.AddHours(2));
        // The platform is set after the save and before OpenGame. On the Windows editor no
        // reminder is scheduled, even with a boost running.
        Host.Platform = RuntimePlatform.WindowsEditor;
        editor.OpenGame();
        Host.Pause();
        Assert.Empty(Manager.Instance.Scheduled);
    }

    [Fact]
    public void AwayEarnings_PopupShowsThem_YesAfter4hDoublesAfterAnAd()
    {
        // CloseTime and CloudEndTime are both 5 hours back. One animal earns about 3600 an hour
        // away: 5 × 3600 = 18.0K, shown with a Double offer because more than 4 hours passed.
        var game = GameRun.Cleared(d => { d.AnimalObject[0] = new AnimalObject(1000001); d.CloseTime = d.CloudEndTime = DateTime.Now.AddHours(-5); }).OpenGame();
        Assert.True(PopupPageBackEarn.Instance.IsOpen);
        Assert.Equal("18.0K", GameRun.Text("PopupPageBackEarn.TextContentEarn"));
        Assert.Equal("Double", GameRun.Text("PopupPageBackEarn.TextButtonYes"));

        // The first yes plays the ad and doubles the sum to 36.0K. The range 36000 to 36010 allows
        // for the seconds the run itself adds.
        game.Tap("PopupPageBackEarn.GameObjectButtonYes");
        Assert.Equal("36.0K", GameRun.Text("PopupPageBackEarn.TextContentEarn"));
        Assert.InRange(int.Parse(GameRun.Data.AnimalObject[0].SaveEarn), 36000, 36010);
        // The second yes closes the popup.
        game.Tap("PopupPageBackEarn.GameObjectButtonYes");
        Assert.False(PopupPageBackEarn.Instance.IsOpen);
    }

    [Fact]
    public void AwayRules_Before30MinOrStep16OrWithNothingWaitingNoPopup_Under4hNoAdOfferAndYesCloses_EditorDoubles_AdFailureWarns()
    {
        // No popup in three cases: 0.4 hours (24 minutes) is under 30 minutes, the save is at
        // tutorial step Collect_100K_Money, or no animal is earning.
        Assert.False(AwayPopup(NoobStepName.Clear, -0.4, true));
        Assert.False(AwayPopup(NoobStepName.Collect_100K_Money, -5, true));
        Assert.False(AwayPopup(NoobStepName.Clear, -5, false));

        // One hour away is under 4 hours, so the button reads Collect and yes closes the popup.
        // The saved earnings are about 3600.
        Assert.True(AwayPopup(NoobStepName.Clear, -1, true));
        Assert.Equal("Collect", GameRun.Text("PopupPageBackEarn.TextButtonYes"));
        Host.Tap("PopupPageBackEarn.GameObjectButtonYes");
        Assert.False(PopupPageBackEarn.Instance.IsOpen);
        Assert.InRange(int.Parse(GameRun.Data.AnimalObject[0].SaveEarn), 3600, 3610);

        // In the editor, yes doubles 18.0K to 36.0K.
        Assert.True(AwayPopup(NoobStepName.Clear, -5, true, editor: true));
        Host.Tap("PopupPageBackEarn.GameObjectButtonYes");
        Assert.Equal("36.0K", GameRun.Text("PopupPageBackEarn.TextContentEarn"));

        // When the ad fails, the common warning opens and the shown sum stays at 18.0K.
        Assert.True(AwayPopup(NoobStepName.Clear, -5, true));
        HZIncentivizedAd.SetFetchFailed(true);
        Host.Tap("PopupPageBackEarn.GameObjectButtonYes");
        Assert.True(PopupPageCommon.Instance.IsOpen);
        Assert.Equal("18.0K", GameRun.Text("PopupPageBackEarn.TextContentEarn"));
    }

    private static bool AwayPopup(NoobStepName step, double hours, bool animal, bool editor = false)
    {
        // Both times are moved back by the given hours. The animal decides whether anything is
        // waiting to be collected.
        var game = new GameRun().Save(d =>
        {
            d.NoobStep = step;
            d.CloseTime = d.CloudEndTime = DateTime.Now.AddHours(hours);
            if (animal) d.AnimalObject[0] = new AnimalObject(1000001);
        });
        // Host.IsEditor is set between Save and OpenGame, so it applies to this run's start.
        Host.IsEditor = editor;
        game.OpenGame();
        return PopupPageBackEarn.Instance.IsOpen;
    }

    [Fact]
    public void DailyAward_OpensAgainOnlyOnceANoonHasPassedSinceClose()
    {
        // noon is the latest noon not in the future. For example, at 09:00 it is yesterday's
        // 12:00.
        DateTime noon = DateTime.Today.AddHours(12);
        if (noon > DateTime.Now) noon = noon.AddDays(-1);

        // A close one minute before that noon means a noon has passed since, so IsTodayGet is
        // cleared.
        GameRun.Cleared(d => { d.IsTodayGet = true; d.CloseTime = noon.AddMinutes(-1); }).OpenGame();
        Assert.False(GameRun.Data.IsTodayGet);

        // A close exactly at the noon leaves IsTodayGet set.
        GameRun.Cleared(d => { d.IsTodayGet = true; d.CloseTime = noon; }).OpenGame();
        Assert.True(GameRun.Data.IsTodayGet);
    }

    [Fact]
    public void Bullhorn_AfterAnAdRuns4hFromNow_WithCelebrateTimerAndQuest()
    {
        // The boost ended a day ago. Quest 1000003 sits in slot 1 with target 1, so the bullhorn
        // use can be counted.
        var game = GameRun.Cleared(d => { d.CloudEndTime = DateTime.Now.AddDays(-1); d.QuestObject1 = new QuestObject(1000003, 1); }).OpenGame();
        game.Tap("GameUIButton.GameObjectButtonBullhorn");
        Assert.True(PopupPageBullhorn.Instance.IsOpen);
        game.Tap("PopupPageBullhorn.GameObjectButtonYes");

        // The new end is 4 hours from now, not from the old end, because the old boost had already
        // run out.
        Assert.True(Near(DateTime.Now.AddHours(4), GameRun.Data.CloudEndTime));
        Assert.StartsWith("3h 59m", GameRun.Text("GameMainSystem.TextBullhornTime"));
        Assert.Equal("Celebrate", Bgm.clip.name);
        Assert.Equal(1, GameRun.Data.QuestObject1.Now);
    }

    [Fact]
    public void BullhornRules_FreeUpToStep12OrInEditor_AddsToARunningBoost_CapAt32h_BoxChance_AdFailureWarns()
    {
        // Step Use_Bullhorn is free even though the ad fails. The running hour plus 4 gives about
        // 5 hours.
        UseBullhorn(NoobStepName.Use_Bullhorn, DateTime.Now.AddHours(1), editor: false);
        Assert.True(Near(DateTime.Now.AddHours(5), GameRun.Data.CloudEndTime));

        // The helper's use plus the nine in the loop make ten uses from 30 hours. The end is held
        // at 32 hours from now. Random.InitState(1) makes the box draws repeat, and the checks
        // expect between 1 and 9 boxes.
        var game = UseBullhorn(NoobStepName.Clear, DateTime.Now.AddHours(30), editor: true, open9th: true);
        for (int i = 1; i < 10; i++) game.Tap("GameUIButton.GameObjectButtonBullhorn").Tap("PopupPageBullhorn.GameObjectButtonYes");
        Assert.True(Near(DateTime.Now.AddHours(32), GameRun.Data.CloudEndTime));
        Assert.InRange(GameRun.Data.Box, 1, 9);

        // Past the tutorial and outside the editor, a failed ad leaves the boost expired. The
        // warning titled with text 2000011 opens instead.
        UseBullhorn(NoobStepName.Clear, DateTime.Now.AddDays(-1), editor: false);
        Assert.True(GameRun.Data.CloudEndTime < DateTime.Now);
        Assert.True(PopupPageCommon.Instance.IsOpen);
        Assert.Equal(LocalizationTable.Instance.LocalizationText(2000011), GameRun.Text("PopupPageCommon.TextTitle"));
    }

    /// <summary>One use of the bullhorn while every ad fails to load.</summary>
    private static GameRun UseBullhorn(NoobStepName step, DateTime end, bool editor, bool open9th = false)
    {
        // IsOpen9TH is passed through for the box chance checked above.
        var game = new GameRun().Save(d => { d.NoobStep = step; d.CloudEndTime = end; d.IsOpen9TH = open9th; });
        Host.IsEditor = editor;
        // The seed is set before OpenGame, so every draw in the run follows the same sequence.
        UnityEngine.Random.InitState(1);
        game.OpenGame();
        // Ad failure is set after the scene opens and before the taps.
        HZIncentivizedAd.SetFetchFailed(true);
        return game.Tap("GameUIButton.GameObjectButtonBullhorn").Tap("PopupPageBullhorn.GameObjectButtonYes");
    }

    [Fact]
    public void Monkey_AfterAnAd20sAtDoubleSpeed_AfterPopupShowsEarnings_ButtonBackIn15Min()
    {
        var game = GameRun.Cleared(d => d.AnimalObject[0] = new AnimalObject(1000001)).OpenGame();
        // After the ad, the zoo runs at double speed, the timer ends in 20s, and the Monkey track
        // plays at 0.95.
        game.Tap("GameUIButton.GameObjectButtonMonkey").Tap("PopupPageMonkey.GameObjectButtonYes");
        Assert.True(ZooGroup.Instance.IsRunSpeedDouble);
        Assert.EndsWith("20s", GameRun.Text("GameUIButton.TextMonkeyTime"));
        Assert.Equal("Monkey", Bgm.clip.name);
        Assert.Equal(0.95f, Bgm.volume);

        // When the 20 seconds end, the after-popup is expected to show the earnings, 37 to 42.
        game.Run(20f);
        Assert.True(PopupPageMonkeyAfter.Instance.IsOpen);
        Assert.InRange(int.Parse(GameRun.Text("PopupPageMonkeyAfter.TextContent")), 37, 42);

        // OK ends double speed and hides the monkey button. The button is expected back after 15
        // minutes of run time.
        game.Tap("PopupPageMonkeyAfter.GameObjectButtonOK");
        Assert.False(ZooGroup.Instance.IsRunSpeedDouble);
        GameObject button = Host.Find("GameUIButton.GameObjectButtonMonkey");
        Assert.False(button.activeSelf);
        game.Run(15 * 60);
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void MonkeyRules_FreeUpToStep15OrInEditor_ElseAFailedAdOnlyWarns()
    {
        // Step Use_Monkey and the editor run the monkey despite the failed ad. Past the tutorial
        // outside the editor, the failure only opens the warning.
        Assert.True(UseMonkey(NoobStepName.Use_Monkey, editor: false));
        Assert.True(UseMonkey(NoobStepName.Clear, editor: true));
        Assert.False(UseMonkey(NoobStepName.Clear, editor: false));
        Assert.True(PopupPageCommon.Instance.IsOpen);
    }

    /// <summary>Whether the monkey runs when every ad fails to load.</summary>
    private static bool UseMonkey(NoobStepName step, bool editor)
    {
        var game = new GameRun().Save(d => d.NoobStep = step);
        Host.IsEditor = editor;
        game.OpenGame();
        HZIncentivizedAd.SetFetchFailed(true);
        game.Tap("GameUIButton.GameObjectButtonMonkey").Tap("PopupPageMonkey.GameObjectButtonYes");
        return ZooGroup.Instance.IsRunSpeedDouble;
    }

    [Fact]
    public void Gems_ProcessedPurchaseGivesDiamonds_StoreDeclinesTaps_RestoreOnlyOnApple()
    {
        // Products gem1 to gem5 add 200, 600, 1500, 4000 and 12000, which total 18300.
        var game = GameRun.Cleared().OpenGame();
        PurchaserManager store = SingletonMono<PurchaserManager>.Instance;
        int[] gems = { 200, 600, 1500, 4000, 12000 };
        for (int i = 0; i < gems.Length; i++)
        {
            StdBigNumber before = GameRun.Data.Daimond;
            // ProcessPurchase is called directly, as the store would after a purchase completes.
            store.ProcessPurchase(Purchase("gem" + (i + 1)));
            Assert.Equal(before + gems[i], GameRun.Data.Daimond);
        }
        Assert.True(PopupPageDaimondAdd.Instance.IsOpen);

        // gem6 is not in the table above, and the tapped shop button is declined by the store. The
        // total therefore stays 18300.
        store.ProcessPurchase(Purchase("gem6"));
        game.Tap("GameUIButton.GameObjectButtonDiamond").Tap("ShopPage.GameObjectButtonsGem[4]");
        Assert.Equal("18300", GameRun.Data.Daimond.ToString());

        // RestorePurchases logs Not supported on the default platform. It starts a restore only on
        // IPhonePlayer.
        Assert.Contains("Not supported", GameRun.Log(store.RestorePurchases));
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("RestorePurchases started", GameRun.Log(store.RestorePurchases));
    }

    /// <summary>
    /// Builds the event for a consumable product with the given id, as the store would deliver it.
    /// </summary>
    private static PurchaseEventArgs Purchase(string id) => new PurchaseEventArgs(new Product(id, ProductType.Consumable));

    [Fact]
    public void Puzzle_NewPieceSavedAndShownCut_RepeatGives3Diamonds_MultiShowsThreeInTurn()
    {
        var game = GameRun.Cleared().OpenGame();
        // Piece 1000002_2_3 is not owned yet. After 2.5 seconds it is in the save, and the popup
        // shows it cut to 90 wide with the found text for that animal.
        GameRun.Data.AddPuzzle("1000002_2_3");
        game.Run(2.5f);
        Assert.Contains("1000002_2_3", GameRun.Data.Puzzle);
        Assert.Equal(90f, Get<Image>("PopupPagePuzzle.ImageAwardPuzzle").sprite.textureRect.width);
        Assert.Equal(Found(1000002), GameRun.Text("PopupPagePuzzle.TextAward"));
        game.Tap("PopupPagePuzzle.ImageFadeWhite");
        Assert.False(PopupPagePuzzle.Instance.IsOpen);

        // A piece the save already holds gives 3 diamonds and text 2000031 instead.
        GameRun.Data.AddPuzzle("1000001_1_1");
        game.Run(2.5f);
        Assert.Equal("3", GameRun.Data.Daimond.ToString());
        Assert.Equal(LocalizationTable.Instance.LocalizationText(2000031), GameRun.Text("PopupPagePuzzle.TextAward"));

        // All diamonds are added at once. One of the three pieces repeats, so the total goes from
        // 3 to 6 before any popup shows.
        GameRun.Data.AddMultiPuzzle(new[] { "1000003_2_1", "1000004_2_1", "1000001_1_2" });
        Assert.Equal("6", GameRun.Data.Daimond.ToString());
        string[] shown = new string[3];
        // The multi popup shows one piece per 2.5 seconds and needs a tap on the fade to move on.
        // Pieces appear in the order given and it closes after the third.
        for (int i = 0; i < 3; i++)
        {
            game.Run(2.5f);
            shown[i] = GameRun.Text("PopupPagePuzzleMulti.TextAward");
            game.Tap("PopupPagePuzzleMulti.ImageFadeWhite");
        }
        Assert.Equal(new[] { Found(1000003), Found(1000004), LocalizationTable.Instance.LocalizationText(2000031) }, shown);
        Assert.False(PopupPagePuzzleMulti.Instance.IsOpen);
    }

    /// <summary>
    /// Fills text 2000030 with the animal's localized name, as the puzzle popups show it.
    /// </summary>
    private static string Found(int animal) => string.Format(LocalizationTable.Instance.LocalizationText(2000030),
        LocalizationTable.Instance.LocalizationText(AnimalTable.Instance.Name(animal)));

    [Fact]
    public void PuzzleRules_RankFromPieces_LotteriesDrawTheNextRankUpTo4_NoRepeatSkipsOwnedAndEmptiesOut()
    {
        GameRun.Cleared(d =>
        {
            foreach (int rank in new[] { 2, 3, 4 })
                for (int i = 1; i <= (rank == 2 ? 4 : rank * rank); i++) d.Puzzle.Add("1000001_" + rank + "_" + i);
            d.Puzzle.AddRange(new[] { "1000002_2_1", "1000002_2_2", "1000002_2_3" });
        }).OpenGame();
        PlayerDataSystem data = GameRun.Data;
        // A rank counts only when all its pieces are held. Missing 1000002_2_4 leaves that animal
        // at rank 1.
        Assert.Equal(4, data.AnimalNowRank(1000001));
        Assert.Equal(1, data.AnimalNowRank(1000002));

        // Over 200 draws, the lottery never picks 1000001 at rank 4. It always draws the rank
        // after the animal's current one, and the no-repeat draw never returns a piece already
        // saved.
        for (int n = 0; n < 200; n++)
        {
            string[] piece = PuzzleSystem.PuzzleLotteryReturn().Split('_');
            int animal = int.Parse(piece[0]);
            Assert.NotEqual(1000001, animal);
            Assert.Equal(data.AnimalNowRank(animal) + 1, int.Parse(piece[1]));
            Assert.DoesNotContain(PuzzleSystem.PuzzleLotteryNoRepeatReturn(), data.Puzzle);
        }
        // For 1000002 the only missing next-rank piece is 2_4. For 1000001 no piece is left, so
        // the result is an empty string.
        Assert.Equal("1000002_2_4", PuzzleSystem.PuzzleLotteryNoRepeatReturn(1000002));
        Assert.Equal(string.Empty, PuzzleSystem.PuzzleLotteryNoRepeatReturn(1000001));
    }

    [Fact]
    public void SeedPopup_ShowsBonusPercentAndSeedsTimesIt()
    {
        // The popup shows 5% per seed. The total is 50 seeds × 5% = 250%.
        var game = GameRun.Cleared(d => { d.Seed = 50; d.StaticSeedPer = 3; }).OpenGame();
        game.Tap("GameUIButton.GameObjectButtonSeed");
        Assert.Equal("5%", GameRun.Text("PopupPageSeed.TextPer"));
        Assert.Equal("250%", GameRun.Text("PopupPageSeed.TextTotal"));
    }

    [Fact]
    public void TreeAndLeaf_SwingOnceAtATime_AndCountForQuests()
    {
        var game = GameRun.Cleared().OpenGame();
        Transform trunk = Rect("GameUIButton.RectTransformBigTree3");
        // The trunk is at scale 1.1 after 0.3 seconds. The second tap lands mid-swing, and by 2
        // seconds later the trunk is back to one.
        game.Tap("GameUIButton.GameObjectBigTree", 0.3f);
        Assert.Equal(1.1f, trunk.localScale.x, 3);
        game.Tap("GameUIButton.GameObjectBigTree", 2f);
        Assert.Equal(Vector3.one, trunk.localScale);
        game.Tap("GameUIButton.GameObjectBigTree", 2f);
        // The checks expect two of the three tree taps to count, and one of the two leaf taps 0.5
        // seconds apart. The taps made while a swing is running are not counted.
        game.Tap("GameUIButton.GameObjectLeaf").Tap("GameUIButton.GameObjectLeaf");

        Assert.Equal(2, GameRun.Data.QuestObject1.Now);
        Assert.Equal(1, GameRun.Data.QuestObject2.Now);
    }

    [Fact]
    public void Share_HidesUi_CapturesAndSharesScreenshot_RestoresUi_NotInAddCountMode()
    {
        // IsOpen9TH is set so the share button is shown.
        var game = GameRun.Cleared(d => d.IsOpen9TH = true).OpenGame();
        Canvas main = Get<Canvas>("GameUIButton.CanvasMainUI");
        string log = GameRun.Log(() =>
        {
            // The tap itself disables the main canvas. After 0.5 seconds, the screenshot is
            // expected in the run's folder and passed to NativeShare, with the canvas back on and
            // the logo hidden.
            Assert.True(Host.Tap("GameUIButton.GameObjectButtonShare"));
            Assert.False(main.enabled);
            game.Run(0.5f);
        });
        string png = game.Dir + "/ScreenShot.png";
        Assert.True(File.Exists(png));
        Assert.Contains("NativeShare: file=" + png, log);
        Assert.True(main.enabled);
        Assert.False(Host.Find("GameUIButton.GameObjectLogo").activeSelf);

        // In add-count mode the share button cannot be tapped.
        game.Tap("GameUIButton.GameObjectButtonShowAddCount");
        Assert.False(Host.Tap("GameUIButton.GameObjectButtonShare"));
    }

    [Fact]
    public void TestMode_CheatButtonsOnlyWithIsTestMode_ElseMasksShow()
    {
        OpenWithTestMode(false);
        for (int i = 1; i <= 4; i++) Assert.True(Host.Find("TestMode.GameObjectMask" + i).activeSelf);
        // Without the flag, all four masks show and the cheat button cannot be tapped.
        Assert.False(Host.Tap("TestMode.CheatAddMoney"));

        var game = OpenWithTestMode(true);
        Assert.False(Host.Find("TestMode.GameObjectMask1").activeSelf);
        game.Tap("TestMode.CheatAddMoney").Tap("TestMode.CheatAddDaimond").Tap("TestMode.CheatAddSeed");
        // Each cheat is expected to set its value to 1 followed by 58 zeros.
        string cheat = "1" + new string('0', 58);
        Assert.Equal(cheat, GameRun.Data.Money.ToString());
        Assert.Equal(cheat, GameRun.Data.Daimond.ToString());
        Assert.Equal(cheat, GameRun.Data.Seed.ToString());
    }

    /// <summary>Opens the Game scene with TestMode's inspector flag set as the example's --test-mode does.</summary>
    private static GameRun OpenWithTestMode(bool on)
    {
        // The GameRun constructor already calls Scenes.Register() without the flag. Registering
        // again must come after the run is built and before OpenGame.
        GameRun game = GameRun.Cleared();
        Scenes.Register(on);
        return game.OpenGame(0.5f);
    }

    [Fact]
    public void TouchTrail_PointsFollowThePointer()
    {
        GameRun.Cleared().OpenGame();
        LineRenderer line = Get<LineRenderer>("LineRendererFollowMouse.LineRenderer");
        // The pointer's z of 5 is dropped, so trail points are at z 0. On the first frame both
        // points sit at the pointer.
        Host.SetPointer(new Vector3(100, 200, 5), true);
        Host.Frame();
        Assert.Equal(new Vector3(100, 200, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(100, 200, 0), line.GetPosition(1));

        // Point 1 follows the pointer while point 0 stays at the last frame's spot. One frame
        // later, point 0 catches up.
        Host.SetPointer(new Vector3(300, 400, 5), true);
        Host.Frame();
        Assert.Equal(new Vector3(100, 200, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(300, 400, 0), line.GetPosition(1));
        Host.Frame();
        Assert.Equal(new Vector3(300, 400, 0), line.GetPosition(0));
    }

    [Fact]
    public void MessagePopups_CommonShowsContentAndCallsBack_IncomeDrop_GemAnimation_SeedTruck()
    {
        var game = GameRun.Cleared().OpenGame();
        bool called = false;
        // The warning icon is expected to show as SpriteIcon[0]. OK runs the callback and closes
        // the popup.
        PopupPageCommon.Instance.OpenPage("Title", "Body", PopupPageCommonIconName.Warning, "Go", () => called = true);
        Assert.Equal("Title", GameRun.Text("PopupPageCommon.TextTitle"));
        Assert.Equal("Body", GameRun.Text("PopupPageCommon.TextContent"));
        Assert.Equal("Go", GameRun.Text("PopupPageCommon.TextButtonWords"));
        Assert.Equal("SpriteIcon[0]", Get<Image>("PopupPageCommon.ImageIcon").sprite.name);
        game.Tap("PopupPageCommon.GameObjectButtonOK");
        Assert.True(called);
        Assert.False(PopupPageCommon.Instance.IsOpen);

        // The income popup starts in the IncomeDrop state and closes within 2 seconds.
        PopupPageAllIncome.Instance.OpenPage();
        Assert.True(Get<Animator>("PopupPageAllIncome.AnimatorIncome").GetCurrentAnimatorStateInfo(0).IsName("IncomeDrop"));
        game.Run(2f);
        Assert.False(PopupPageAllIncome.Instance.IsOpen);

        // Flying icons are cloned within 0.5 seconds and destroyed within another 2.5, when the
        // popup also closes.
        PopupPageDaimondAdd.Instance.OpenPage();
        game.Run(0.5f);
        Assert.Contains(Host.AllObjects, go => go.name == "FlyIcon(Clone)");
        game.Run(2.5f);
        Assert.DoesNotContain(Host.AllObjects, go => go.name == "FlyIcon(Clone)");
        Assert.False(PopupPageDaimondAdd.Instance.IsOpen);

        // The seed truck opens the wild-release popup after 1.1 seconds and closes itself 3
        // seconds later.
        PopupPageGetSeedNow.Instance.ShowGetSeed();
        game.Run(1.1f);
        Assert.True(PopupPageWildReleaseBack.Instance.IsOpen);
        game.Run(3f);
        Assert.False(PopupPageGetSeedNow.Instance.IsOpen);
    }

    private static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    /// <summary>
    /// The cast needs the object's transform to be a RectTransform.
    /// </summary>
    private static RectTransform Rect(string name) => (RectTransform)Host.Find(name).transform;

    /// <summary>
    /// The first AudioSource on MusicManager is the background music.
    /// </summary>
    private static AudioSource Bgm => Host.Find("MusicManager").GetComponents<AudioSource>()[0];

    /// <summary>
    /// Allows 5 seconds either way for clock time passing during the run.
    /// </summary>
    private static bool Near(DateTime expected, DateTime actual) => Math.Abs((expected - actual).TotalSeconds) < 5;
}
