/*
 * Tests for the pages opened from main-screen buttons: shop gem tab, daily award, options, album
 * and quests, plus how opening one page closes others and popups. A page counts as shown by
 * whether its close button is on screen, since closed pages are moved away rather than
 * deactivated. Tip reads the color of a tip image, where white means the tip shows and clear means
 * it is hidden. Each fact writes a save, opens the Game scene and taps objects by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop's gem tab, daily award, options, album, quests, page switching.</summary>
public class PageTests
{
    /// <summary>A page is on screen once its close button, held by the page, is (closed pages are parked 3000 up).</summary>
    private static bool Shown(string page) => Program.OnScreen(Host.Find(page + ".GameObjectButtonClose"));

    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as inactive.
    /// </summary>
    private static bool Active(string name) => Host.Find(name).activeInHierarchy;

    private static Color Tip(string name) => Host.Find(name).GetComponent<Image>().color;

    [Fact]
    public void DiamondButtonOpensShopOnGemTab_AndGemButtonAsksTheStore()
    {
        // The save starts with 100 diamonds.
        var game = GameRun.Cleared(d => d.Daimond = 100).OpenGame();

        game.Tap("GameUIButton.GameObjectButtonDiamond");
        Assert.True(Shown("ShopPage"));
        // On the gem tab, the gem buttons are active and the auto buttons are not.
        Assert.True(Active("ShopPage.GameObjectButtonsGem[2]"));
        Assert.False(Active("ShopPage.GameObjectButtonsAuto[0]"));

        // Button index 2 asks the store for gem3. The store fails it, so the diamond count stays
        // 100.
        string log = GameRun.Log(() => game.Tap("ShopPage.GameObjectButtonsGem[2]", 3f));
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gem3'", log);
        Assert.Equal("100", GameRun.Text("GameMainSystem.TextDaimond"));
    }

    [Fact]
    public void DailyAwardIsTipped_TakenOncePerDay_Day14WrapsTo1()
    {
        // Day 14 is the last day, and its award has not been taken.
        var game = GameRun.Cleared(d => { d.Daimond = 0; d.OpenDays = 14; d.IsTodayGet = false; }).OpenGame();
        Assert.Equal(Color.white, Tip("DailyPage.ImageCanGetTips"));

        game.Tap("GameUIButton.GameObjectButtonDaily");
        Assert.True(Shown("DailyPage"));
        Assert.Equal("Day 14", GameRun.Text("DailyPage.TextDay"));
        Assert.Equal("x50", GameRun.Text("DailyPage.TextDaimond"));

        // Taking the award first opens the diamond-add popup. After 3 seconds, 50 is shown, the
        // button reads Come back tomorrow and the tip is cleared.
        game.Tap("DailyPage.ButtonGet", 0.1f);
        Assert.True(SingletonMono<PopupPageDaimondAdd>.Instance.IsOpen);
        game.Run(3f);
        Assert.Equal("50", GameRun.Text("GameMainSystem.TextDaimond"));
        Assert.Equal("Come back tomorrow", GameRun.Text("DailyPage.TextButtonGet"));
        Assert.Equal(Color.clear, Tip("DailyPage.ImageCanGetTips"));

        // A second tap adds nothing. The page now shows day 1 with x5, because day 14 wraps back
        // to day 1.
        game.Tap("DailyPage.ButtonGet", 3f);
        Assert.Equal("50", GameRun.Text("GameMainSystem.TextDaimond"));
        Assert.Equal("Day 1", GameRun.Text("DailyPage.TextDay"));
        Assert.Equal("x5", GameRun.Text("DailyPage.TextDaimond"));
    }

    [Fact]
    public void OptionsMuteIsKeptBetweenRuns_ShareHiddenMeanwhile()
    {
        // IsOpen9TH makes the share button visible. The options page hides it while open, and
        // closing the page brings it back.
        var game = GameRun.Cleared(d => d.IsOpen9TH = true).OpenGame();
        Assert.True(Active("GameUIButton.GameObjectButtonShare"));

        game.Tap("GameUIButton.GameObjectButtonOption");
        Assert.True(Shown("OptionPage"));
        Assert.False(Active("GameUIButton.GameObjectButtonShare"));

        Assert.Equal("Music: On", GameRun.Text("OptionPage.TextBGM"));
        game.Tap("OptionPage.GameObjectButtonBGM");
        game.Tap("OptionPage.GameObjectButtonSound");
        Assert.Equal("Music: Off", GameRun.Text("OptionPage.TextBGM"));
        Assert.Equal("Sound: Off", GameRun.Text("OptionPage.TextSound"));
        // Every music source is expected to be muted, not only the first.
        Assert.All(Host.Find("MusicManager").GetComponents<AudioSource>(), a => Assert.True(a.mute));

        game.Tap("OptionPage.GameObjectButtonClose");
        Assert.False(Shown("OptionPage"));
        Assert.True(Active("GameUIButton.GameObjectButtonShare"));
        // Quit comes before the new GameRun over the same folder, so the mute settings are stored
        // and read back.
        Host.Quit();

        var again = new GameRun(game.Dir).OpenGame();
        Assert.All(Host.Find("MusicManager").GetComponents<AudioSource>(), a => Assert.True(a.mute));
        again.Tap("GameUIButton.GameObjectButtonShop");
        again.Tap("GameUIButton.GameObjectButtonOption");
        Assert.Equal("Music: Off", GameRun.Text("OptionPage.TextBGM"));
        // Turning music back on leaves sound off: the two settings are kept apart.
        again.Tap("OptionPage.GameObjectButtonBGM");
        Assert.Equal("Music: On", GameRun.Text("OptionPage.TextBGM"));
        Assert.Equal("Sound: Off", GameRun.Text("OptionPage.TextSound"));
    }

    [Fact]
    public void AlbumListsEveryAnimalWithItsRank_OnceEachOpening()
    {
        var game = GameRun.Cleared(d =>
        {
            // Animal 1000003 gets its four rank-2 pieces, so it shows rank 2. Animal 1000005 gets
            // rank 2 and rank 3 in full, so it shows rank 3. Every other animal stays at rank 1.
            for (int i = 1; i <= 4; i++) d.Puzzle.Add("1000003_2_" + i);
            for (int i = 1; i <= 4; i++) d.Puzzle.Add("1000005_2_" + i);
            for (int i = 1; i <= 9; i++) d.Puzzle.Add("1000005_3_" + i);
        }).OpenGame();

        game.Tap("GameUIButton.GameObjectButtonAlbum");
        Assert.True(Shown("AlbumPage"));
        Assert.Equal(new[]
        {
            "Elephant Rank 1", "Giraffe Rank 1", "Lion Rank 2", "Zebra Rank 1", "Panda Rank 3",
            "Monkey Rank 1", "Penguin Rank 1", "Hippo Rank 1", "Koala Rank 1",
        }, Album());

        game.Tap("AlbumPage.GameObjectButtonClose");
        // Reopening still shows 9 cards, so opening the page again does not add cards twice.
        game.Tap("GameUIButton.GameObjectButtonAlbum");
        Assert.Equal(9, Album().Count);
    }

    /// <summary>Each album card as "name rank", in the order shown.</summary>
    private static List<string> Album()
    {
        // Each card's child Text objects are keyed by the part of the object name after the last
        // dot. A card lacking TextName or TextRank makes the dictionary lookup throw.
        Transform group = Host.Find("AlbumPage.RectTransformAlbumGroup").transform;
        var cards = new List<string>();
        for (int i = 0; i < group.childCount; i++)
        {
            Transform card = group.GetChild(i);
            var texts = new Dictionary<string, string>();
            for (int j = 0; j < card.childCount; j++)
            {
                Text text = card.GetChild(j).gameObject.GetComponent<Text>();
                if (text != null) texts[text.gameObject.name.Substring(text.gameObject.name.LastIndexOf('.') + 1)] = text.text;
            }
            cards.Add(texts["TextName"] + " " + texts["TextRank"]);
        }
        return cards;
    }

    [Fact]
    public void FinishedQuestIsTipped_ItsRewardTaken_NextQuestAfterWait_TenStartTheRainbow()
    {
        var game = GameRun.Cleared(d =>
        {
            // The tree quest in slot 1 is one tap from its 5. Nine quests are already finished, so
            // this one makes ten.
            d.Daimond = 0;
            d.QuestObject1.Now = 4;
            d.QuestObject1.IsNew = d.QuestObject2.IsNew = d.QuestObject3.IsNew = false;
            d.QuestFinishTimes = 9;
        }).OpenGame();
        Assert.Equal(Color.clear, Tip("QuestPage.ImageHaveFinishTips"));

        // One tree tap completes the quest, and the finish tip turns white.
        game.Tap("GameUIButton.GameObjectBigTree", 2.5f);
        Assert.Equal(Color.white, Tip("QuestPage.ImageHaveFinishTips"));

        game.Tap("GameUIButton.GameObjectButtonQuest");
        Assert.Equal("Tap the big tree 5 times", GameRun.Text("QuestPage.QuestElements[0].TextQuest"));
        Assert.Equal("5/5", GameRun.Text("QuestPage.QuestElements[0].TextProgress"));
        // The reward adds 5 diamonds. The slot then waits about 5 minutes for its next quest and
        // hides the get button.
        game.Tap("QuestPage.QuestElements[0].GameObjectButtonGet");
        Assert.Equal("5", GameRun.Text("GameMainSystem.TextDaimond"));
        Assert.StartsWith("New quest in 04m 5", GameRun.Text("QuestPage.QuestElements[0].TextWaitTime"));
        Assert.False(Active("QuestPage.QuestElements[0].GameObjectButtonGet"));

        QuestObject next = GameRun.Data.QuestObject1;
        Assert.NotEqual(1000001, next.ID);
        next.NextQuestTime = DateTime.Now.AddSeconds(-1); // the real clock: the 5 minutes have passed
        game.Run(0.1f);
        // The new quest starts at 0 of its table count and is marked new.
        int count = SingletonTable<QuestTable, QuestData>.Instance.Count(next.ID);
        Assert.Equal("0/" + count, GameRun.Text("QuestPage.QuestElements[0].TextProgress"));
        Assert.True(Active("QuestPage.QuestElements[0].GameObjectNew"));

        // Ten finished quests allow the big gift. It resets the count to 0 and starts a 12-hour
        // rainbow timer.
        game.Tap("QuestPage.ButtonGetBigGift");
        Assert.Equal(0, GameRun.Data.QuestFinishTimes);
        Assert.Matches(@"^11h 59m \d\ds$", GameRun.Text("QuestPage.TextTime"));
        Assert.True(Active("QuestPage.GameObjectTips"));
    }

    [Fact]
    public void QuestProgressGoesToFirstStartedSlotOfItsType_CappedAtCount_RainbowNeedsTen()
    {
        var game = GameRun.Cleared(d =>
        {
            // Slots 1 and 3 hold quest 1000017. Slot 1 is waiting an hour, and slot 2 holds the
            // tree quest at 4 of 5.
            d.QuestObject1 = new QuestObject(1000017, 1) { NextQuestTime = DateTime.Now.AddHours(1) };
            d.QuestObject2 = new QuestObject(1000001, 2) { Now = 4 };
            d.QuestObject3 = new QuestObject(1000017, 3);
            d.QuestFinishTimes = 9;
        }).OpenGame();

        // Both tree taps go to slot 2. The second is capped at 5, and slots 1 and 3 stay at 0.
        game.Tap("GameUIButton.GameObjectBigTree", 2.5f);
        game.Tap("GameUIButton.GameObjectBigTree", 2.5f);
        game.Tap("GameUIButton.GameObjectButtonQuest");
        Assert.StartsWith("New quest in 59m", GameRun.Text("QuestPage.QuestElements[0].TextWaitTime"));
        Assert.Equal("5/5", GameRun.Text("QuestPage.QuestElements[1].TextProgress"));
        Assert.Equal("0/20", GameRun.Text("QuestPage.QuestElements[2].TextProgress"));
        Assert.Equal(new[] { 0, 5, 0 }, new[] { GameRun.Data.QuestObject1.Now, GameRun.Data.QuestObject2.Now, GameRun.Data.QuestObject3.Now });

        // Opening the page marks the started quests seen; the waiting one stays new.
        Assert.Equal(new[] { true, false, false }, new[] { GameRun.Data.QuestObject1.IsNew, GameRun.Data.QuestObject2.IsNew, GameRun.Data.QuestObject3.IsNew });

        DateTime rainbow = GameRun.Data.RanbowFinishTime;
        // With only 9 finished quests, the big gift changes nothing: the rainbow time, the count
        // and the empty timer text stay as they were.
        game.Tap("QuestPage.ButtonGetBigGift");
        Assert.Equal(rainbow, GameRun.Data.RanbowFinishTime);
        Assert.Equal(9, GameRun.Data.QuestFinishTimes);
        Assert.Equal(string.Empty, GameRun.Text("QuestPage.TextTime"));
    }

    [Fact]
    public void OpeningAPageClosesTheOthersAndPopups_QuestOptionsQuest()
    {
        var game = GameRun.Cleared().OpenGame();

        // Opening the album hides the quest page. While the album is up, the quest button cannot
        // be tapped.
        game.Tap("GameUIButton.GameObjectButtonQuest");
        game.Tap("GameUIButton.GameObjectButtonAlbum");
        Assert.False(Shown("QuestPage"));
        Assert.True(Shown("AlbumPage"));
        Assert.False(Host.Tap("GameUIButton.GameObjectButtonQuest"));
        game.Tap("AlbumPage.GameObjectButtonClose");
        game.Tap("GameUIButton.GameObjectButtonQuest");

        // Options opened over the quest page return to it when closed.
        game.Tap("GameUIButton.GameObjectButtonOption");
        Assert.False(Shown("QuestPage"));
        Assert.True(Shown("OptionPage"));
        game.Tap("OptionPage.GameObjectButtonClose");
        Assert.False(Shown("OptionPage"));
        Assert.True(Shown("QuestPage"));

        // The seed popup hides the quest page. Opening the shop then closes the seed popup,
        // leaving no popup open.
        game.Tap("GameUIButton.GameObjectButtonSeed");
        Assert.False(Shown("QuestPage"));
        Assert.True(SingletonMono<PopupPageSeed>.Instance.IsOpen);

        game.Tap("GameUIButton.GameObjectButtonDiamond");
        Assert.False(SingletonMono<PopupPageSeed>.Instance.IsOpen);
        Assert.True(Shown("ShopPage"));
        Assert.False(SingletonMono<UIPageManager>.Instance.HavePopupOpen());
    }
}
