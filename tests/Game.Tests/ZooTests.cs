/*
 * Tests zoo play by building a save, opening the game and then tapping named objects and running
 * game time, checking PlayerDataSystem and the UI afterwards. ClearSave fills the first places
 * with animals, and its callback can change money, counts or flags. Place and Add build the
 * indexed names of place and add buttons that Host.Find and Tap use. The last test plays the whole
 * tutorial in one run, so each of its waits must be long enough for the step that follows.
 */
using System;
using BigNumber;
using UnityEngine;
using Xunit;

/// <summary>Places, earning, add-count mode, owned animals, tutorial, shop, wild release, boxes.</summary>
public class ZooTests
{
    /// <summary>
    /// Reads the current run's live array, so values reflect every tap and wait made so far.
    /// </summary>
    private static AnimalObject[] Animals => GameRun.Data.AnimalObject;

    private static string Place(int i) => "ZooGroup.GameObjectPlaces[" + i + "]";

    private static string Add(int i) => "ZooGroup.GameObjectAddButtons[" + i + "]";

    /// <summary>A save past the tutorial with places 0 .. open-1 open (one animal each).</summary>
    private static GameRun ClearSave(int open, Action<PlayerDataSystem> more = null)
    {
        // Place i gets animal ID 1000001 + i, for example place 4 gets 1000005; the more callback
        // runs afterwards, so it can override those entries.
        return GameRun.Cleared(d =>
        {
            for (int i = 0; i < open; i++)
            {
                d.AnimalObject[i] = new AnimalObject(1000001 + i);
            }
            if (more != null) more(d);
        });
    }

    [Fact]
    public void LockedPlaceOpensTheChoice_ChoosingPlacesAndPays_SixthBringsTheCar()
    {
        // Five places are open and money is 30,000,000; tapping place 6 must do nothing, because
        // only the next locked place, 5, opens the choice.
        var game = ClearSave(5, d => d.Money = 30000000).OpenGame();
        Assert.False(GameRun.Data.IsOpen6Place);
        game.Tap(Place(6));
        Assert.False(UIPage<SelectAnimalPage>.Instance.IsOpenPage);
        game.Tap(Place(5));
        Assert.True(UIPage<SelectAnimalPage>.Instance.IsOpenPage);
        game.Tap("PuzzleElement(Clone)", 2f);
        Assert.Equal(1000006, Animals[5].ID);
        // Placing animal 1000006 leaves 5,000,000, so the sixth place cost 25,000,000; opening it
        // also sets IsOpen6Place and shows the car button.
        Assert.Equal(new StdBigNumber(5000000), GameRun.Data.Money);
        Assert.True(GameRun.Data.IsOpen6Place);
        Assert.True(Host.Find("GameUIButton.GameObjectButtonCar").activeSelf);
    }

    [Fact]
    public void PlacesEarnEachSecond_WithBoostsAndSeeds_TapCollects_AutoCollects()
    {
        // Place 1 holds 3 animals, there are 10 seeds, the bullhorn runs for an hour, and the shop
        // auto for 1000001 (place 0's animal) is bought.
        var game = ClearSave(2, d =>
        {
            d.AnimalObject[1].Count = 3;
            d.Seed = 10;
            d.CloudEndTime = DateTime.Now.AddHours(1);
            d.ShopMoneyBuyListAdd(1000001);
        }).OpenGame(0.5f);

        game.Run(5.2f);
        // 5 a second x 3 animals x2 bullhorn x 120% for 10 seeds = 36 a second.
        StdBigNumber waiting = new StdBigNumber(Animals[1].SaveEarn);
        // The remainder after dividing by 36 must be zero, so waiting must be a whole number of
        // 36-a-second ticks.
        Assert.Equal(new StdBigNumber(0), waiting - waiting / 36 * 36);
        // After 5.2 s, a range of 4 to 6 seconds' worth allows for when earning starts.
        Assert.True(waiting >= 36 * 4 && waiting <= 36 * 6);
        // The elephant collects by itself: 1 x2 x 120% = 2 a second.
        Assert.Equal("0", Animals[0].SaveEarn);
        StdBigNumber auto = GameRun.Data.Money;
        Assert.True(auto >= 8);

        // One tap on place 1 moves its waiting amount into both Money and TotalAwardMoney and
        // empties the place.
        game.Tap(Place(1), 0f);
        Assert.Equal(auto + waiting, GameRun.Data.Money);
        Assert.Equal(auto + waiting, GameRun.Data.TotalAwardMoney);
        Assert.Equal("0", Animals[1].SaveEarn);
    }

    [Fact]
    public void AddModeShowsAddButtons_EachAddBuysOneForMoney_TooLittleBuysNothing()
    {
        // With 50 money, the add buttons stay hidden until add mode is on, and then only places 0
        // and 1, the open ones, show them.
        var game = ClearSave(2, d => d.Money = 50).OpenGame();
        Assert.False(Host.Find(Add(0)).activeSelf);

        game.Tap("GameUIButton.GameObjectButtonShowAddCount");
        Assert.True(Host.Find(Add(0)).activeSelf);
        Assert.True(Host.Find(Add(1)).activeSelf);
        Assert.False(Host.Find(Add(2)).activeSelf);

        game.Tap(Add(1), 0f);
        Assert.Equal(2, Animals[1].Count);
        // One add raises place 1 from 1 to 2 animals and costs 40 (50 to 10); a second tap with
        // only 10 left buys nothing.
        Assert.Equal(new StdBigNumber(10), GameRun.Data.Money);
        Assert.Equal(2u, GameRun.Data.Exp);
        game.Tap(Add(1), 0f);
        Assert.Equal(2, Animals[1].Count);

        game.Tap("GameUIButton.GameObjectButtonCloseAddCount");
        Assert.False(Host.Find(Add(0)).activeSelf);
    }

    [Fact]
    public void OwnedAnimalsCountThoseAboveRankZero()
    {
        // A new save holds the four rank-1 pieces of all nine animals; one missing piece drops one.
        new GameRun().OpenGame();
        Assert.Equal("9/9", GameRun.Text("GameMainSystem.TextHave"));
        new GameRun().Save(d => d.Puzzle.Remove("1000009_1_4")).OpenGame();
        Assert.Equal("8/9", GameRun.Text("GameMainSystem.TextHave"));
    }

    [Fact]
    public void ShopSellsAnAnimalsAutoOnce()
    {
        // The auto button for place 1 buys nothing because only place 0 is filled; two taps on
        // button 0 buy it once, taking 500 (1200 to 700).
        var game = ClearSave(1, d => d.Money = 1200).OpenGame();
        game.Tap("GameUIButton.GameObjectButtonShop");
        Assert.True(UIPage<ShopPage>.Instance.IsOpenPage);
        game.Tap("ShopPage.GameObjectButtonsAuto[1]", 0f);
        Assert.Empty(GameRun.Data.GetShopMoneyBuyList());
        game.Tap("ShopPage.GameObjectButtonsAuto[0]", 0f);
        game.Tap("ShopPage.GameObjectButtonsAuto[0]", 0f);
        Assert.Equal(new[] { 1000001 }, GameRun.Data.GetShopMoneyBuyList());
        Assert.Equal(new StdBigNumber(700), GameRun.Data.Money);
        game.Tap("ShopPage.GameObjectButtonClose");
        Assert.False(UIPage<ShopPage>.Instance.IsOpenPage);
    }

    [Fact]
    public void WildReleaseGrantsSeeds_ResetsTheZoo_AndReloadsWithTheSeedsPopup()
    {
        // Six places open and 900,000,000 total award money; the release must give 3 seeds, zero
        // money, empty every place, close the sixth place again and reload Game with the return
        // popup open.
        var game = ClearSave(6, d =>
        {
            d.IsOpen6Place = true;
            d.Money = 12345;
            d.TotalAwardMoney = 900000000;
        }).OpenGame(2f);

        game.Tap("GameUIButton.GameObjectButtonCar");
        // The 6 s run covers the scene reload after confirming.
        game.Tap("PopupPageWildRelease.GameObjectButtonYes", 6f);

        Assert.Equal("Game", Host.ActiveSceneName);
        Assert.Equal(new StdBigNumber(3), GameRun.Data.Seed);
        Assert.Equal(new StdBigNumber(0), GameRun.Data.Money);
        Assert.All(Animals, a => Assert.Null(a));
        Assert.False(GameRun.Data.IsOpen6Place);
        Assert.True(SingletonMono<PopupPageWildReleaseBack>.Instance.IsOpen);
    }

    [Fact]
    public void AnAddedBoxShowsItsTip_OpeningOneDrawsAPuzzlePiece()
    {
        var game = ClearSave(9, d => d.IsOpen9TH = true).OpenGame();
        // Setting Box directly while playing is enough for the box tip to appear within half a
        // second.
        GameRun.Data.Box = 1;
        game.Run(0.5f);
        Assert.True(Host.Find("TipsSystem.TextTipsBox").activeSelf);

        int pieces = GameRun.Data.Puzzle.Count;
        StdBigNumber gems = GameRun.Data.Daimond;
        game.Tap("TipsSystem.GameObjectButtonBox");
        Assert.Equal(0, GameRun.Data.Box);
        // Either result is accepted, one more puzzle piece or 3 more gems, so the test does not
        // depend on which one the draw gives.
        Assert.True(GameRun.Data.Puzzle.Count == pieces + 1 || GameRun.Data.Daimond == gems + 3);
        Assert.True(SingletonMono<PopupPagePuzzle>.Instance.IsOpen);
    }

    [Fact]
    public void TutorialReloadedOnAChooseOrCloseStepResumes()
    {
        // A save left on Select_2nd reopens one step back on Unlock_2nd_Place, while one left on
        // Close_ShopPage moves on to Use_Bullhorn.
        new GameRun().Save(d => d.NoobStep = NoobStepName.Select_2nd).OpenGame();
        Assert.Equal(NoobStepName.Unlock_2nd_Place, GameRun.Data.NoobStep);
        new GameRun().Save(d => d.NoobStep = NoobStepName.Close_ShopPage).OpenGame();
        Assert.Equal(NoobStepName.Use_Bullhorn, GameRun.Data.NoobStep);
    }

    /// <summary>
    /// The whole tutorial by taps and waits, an hour of game time.
    /// </summary>
    [Fact]
    public void NewSavePlaysTheTutorialToClear()
    {
        var game = new GameRun().Boot(3f);
        // The tap helper passes 0f as the second Tap argument, and wait runs the given number of
        // seconds of game time.
        Action<string> tap = name => game.Tap(name, 0f);
        Action<float> wait = s => game.Run(s);
        Action<int> place = i => tap(Place(i));
        Action<int, int> add = (i, n) => { for (int k = 0; k < n; k++) tap(Add(i)); };
        Action<int[]> collect = places => { foreach (int i in places) place(i); };
        Action addMode = () => tap("GameUIButton.GameObjectButtonShowAddCount");
        Action closeAdd = () => tap("GameUIButton.GameObjectButtonCloseAddCount");
        Action choose = () => tap("PuzzleElement(Clone)");

        // The bullhorn and the shop come with their steps.
        Assert.False(Host.Tap("GameUIButton.GameObjectButtonBullhorn"));
        Assert.False(Host.Tap("GameUIButton.GameObjectButtonShop"));
        place(0); wait(1); choose(); wait(2);
        // After choosing the first animal the step is Collect_20_Moeny with 10 money.
        Assert.Equal(NoobStepName.Collect_20_Moeny, GameRun.Data.NoobStep);
        Assert.Equal(new StdBigNumber(10), GameRun.Data.Money);
        wait(10); place(0); wait(2);
        addMode(); wait(1); add(0, 5); wait(1); closeAdd(); wait(2);
        Assert.Equal(NoobStepName.Unlock_2nd_Place, GameRun.Data.NoobStep);
        wait(12); place(0); wait(1); place(1); wait(1); choose(); wait(2);
        Assert.Equal(NoobStepName.Collect_1K_Money, GameRun.Data.NoobStep);
        // 45 s of earning on two places must reach the Collect_1K_Money goal.
        wait(45); collect(new[] { 0, 1 }); wait(2);
        tap("GameUIButton.GameObjectButtonShop"); wait(1); tap("ShopPage.GameObjectButtonsAuto[0]"); wait(1); tap("ShopPage.GameObjectButtonClose"); wait(2);
        Assert.Equal(NoobStepName.Use_Bullhorn, GameRun.Data.NoobStep);
        tap("GameUIButton.GameObjectButtonBullhorn"); wait(1); tap("PopupPageBullhorn.GameObjectButtonYes"); wait(2);
        Assert.Equal(NoobStepName.Collect_100K_Money, GameRun.Data.NoobStep);
        collect(new[] { 1 }); wait(1); place(2); wait(1); choose(); wait(2);
        addMode(); wait(1); add(1, 5); add(2, 5); wait(1); closeAdd(); wait(1);
        wait(150); collect(new[] { 1, 2 }); wait(2);
        Assert.Equal(NoobStepName.Use_Monkey, GameRun.Data.NoobStep);
        tap("GameUIButton.GameObjectButtonMonkey"); wait(1); tap("PopupPageMonkey.GameObjectButtonYes"); wait(22);
        tap("PopupPageMonkeyAfter.GameObjectButtonOK"); wait(2);
        Assert.Equal(NoobStepName.Collect_21M_Money, GameRun.Data.NoobStep);
        collect(new[] { 1, 2 }); wait(1);
        place(3); wait(1); choose(); wait(2);
        place(4); wait(1); choose(); wait(2);
        addMode(); wait(1); add(3, 5); add(4, 5); wait(1); closeAdd(); wait(1);
        // Each 600 s round lets four places earn toward the 21M goal; add mode between rounds
        // raises animal counts.
        wait(600); collect(new[] { 1, 2, 3, 4 }); wait(1);
        addMode(); wait(1); add(4, 5); add(3, 5); wait(1); closeAdd(); wait(1);
        wait(600); collect(new[] { 1, 2, 3, 4 }); wait(1);
        addMode(); wait(1); add(4, 3); wait(1); closeAdd(); wait(1);
        wait(600); collect(new[] { 1, 2, 3, 4 }); wait(1);
        wait(600); collect(new[] { 1, 2, 3, 4 }); wait(1);
        // The step turns to Do_Wild_Release after the fourth 600 s round; two more rounds then
        // fund the sixth place.
        Assert.Equal(NoobStepName.Do_Wild_Release, GameRun.Data.NoobStep);
        wait(600); collect(new[] { 1, 2, 3, 4 }); wait(1);
        wait(300); collect(new[] { 1, 2, 3, 4 }); wait(1);
        place(5); wait(1); choose(); wait(3);
        Assert.True(GameRun.Data.IsOpen6Place);
        tap("GameUIButton.GameObjectButtonCar"); wait(1); tap("PopupPageWildRelease.GameObjectButtonYes"); wait(6);

        Assert.Equal(NoobStepName.Clear, GameRun.Data.NoobStep);
        Assert.Equal("Game", Host.ActiveSceneName);
        // This release gives 1 seed, while the release test with 900,000,000 total award money
        // gets 3.
        Assert.Equal(new StdBigNumber(1), GameRun.Data.Seed);
        Assert.True(SingletonMono<PopupPageWildReleaseBack>.Instance.IsOpen);
    }
}
