// The build list of scenes. The Unity scene files are not written: each scene is one GameObject
// per class, named after the class; the stand-in engine's inspector wiring fills their fields.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>testMode is TestMode's IsTestMode tick (the cheat buttons).</summary>
    public static void Register(bool testMode = false)
    {
        // Scenes are added in build order: Fake is the first one registered here, then Loading,
        // then Game.
        Host.ClearScenes();
        Host.AddScene("Fake", () => Add<FakeSceneSystem>());
        Host.AddScene("Loading", () => Add<AwakeSystem>());
        // The Game builder makes one GameObject per script, named after its class by Add, so the
        // Class.Field names below can refer to them.
        Host.AddScene("Game", () =>
        {
            Add<GameMainSystem>();
            Add<GameUIButton>();
            Add<NoobSystem>();
            Add<ZooGroup>();
            Add<TipsSystem>();
            Add<UIPageManager>();
            Add<MusicManager>();
            Add<NotificationManager>();
            Add<AdsSystem>();
            Add<PurchaserManager>();
            TestMode cheats = Add<TestMode>();
            // IsTestMode is a non-public instance field, so it is set by reflection right after
            // the component is added. If the field were renamed or made static, GetField would
            // return null and SetValue would throw.
            typeof(TestMode).GetField("IsTestMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cheats, testMode);
            Add<LineRendererFollowMouse>();
            // Full pages use their RectTransformPage field and popups use RectTransformThisPage;
            // either way the field is linked to the page's own object.
            Page<QuestPage>("RectTransformPage");
            Page<SelectAnimalPage>("RectTransformPage");
            Page<ShopPage>("RectTransformPage");
            Page<DailyPage>("RectTransformPage");
            Page<OptionPage>("RectTransformPage");
            Page<AlbumPage>("RectTransformPage");
            Page<PopupPageAllIncome>("RectTransformThisPage");
            Page<PopupPageBackEarn>("RectTransformThisPage");
            Page<PopupPageBullhorn>("RectTransformThisPage");
            Page<PopupPageCommon>("RectTransformThisPage");
            Page<PopupPageDaimondAdd>("RectTransformThisPage");
            Page<PopupPageGetSeedNow>("RectTransformThisPage");
            Page<PopupPageMonkey>("RectTransformThisPage");
            Page<PopupPageMonkeyAfter>("RectTransformThisPage");
            Page<PopupPagePuzzle>("RectTransformThisPage");
            Page<PopupPagePuzzleMulti>("RectTransformThisPage");
            Page<PopupPageRate>("RectTransformThisPage");
            Page<PopupPageSeed>("RectTransformThisPage");
            // PopupPageSkipTime goes through Add rather than Page, so it is neither parked at 3000
            // nor linked to a rect field.
            Add<PopupPageSkipTime>();
            Page<PopupPageWildRelease>("RectTransformThisPage");
            Page<PopupPageWildReleaseBack>("RectTransformThisPage");

            // Objects the scene holds hidden until the game shows them.
            Hidden("GameUIButton.GameObjectButtonCar");
            Hidden("GameUIButton.GameObjectButtonCloseAddCount");
            Hidden("GameUIButton.AnimalCountGroup");
            Hidden("GameUIButton.GameObjectBalloonGroup");
            Hidden("GameUIButton.GameObjectMonkeyBlock");
            Hidden("GameUIButton.GameObjectBullhornBlock");
            Hidden("GameUIButton.GameObjectLogo");
            // Makes the four objects TestMode.GameObjectMask1 to TestMode.GameObjectMask4.
            for (int i = 1; i <= 4; i++) Hidden("TestMode.GameObjectMask" + i);

            // The tutorial's groups hold some of the main screen's buttons.
            Under("NoobSystem.GameObjectLeftButtonGroup", "GameUIButton.GameObjectButtonShowAddCount");
            Under("NoobSystem.GameObjectRightButtonGroup", "GameUIButton.GameObjectButtonShop");
            Under("NoobSystem.GameObjectMonkey", "GameUIButton.GameObjectButtonMonkey");

            // Other scripts point at the main screen's own buttons and its bullhorn countdown.
            Host.Link("NoobSystem.GameObjectButtonDaimond", "GameUIButton.GameObjectButtonDiamond");
            Host.Link("NoobSystem.GameObjectButtonSeed", "GameUIButton.GameObjectButtonSeed");
            Host.Link("NoobSystem.ButtonQuest", "GameUIButton.GameObjectButtonQuest");
            Host.Link("NoobSystem.ButtonDaily", "GameUIButton.GameObjectButtonDaily");
            Host.Link("NoobSystem.ImageBullhorn", "GameUIButton.GameObjectButtonBullhorn");
            Host.Link("NoobSystem.ImageMonkey", "GameUIButton.GameObjectButtonMonkey");
            // Three differently spelled fields all point at the single
            // GameMainSystem.TextBullhornTime object.
            Host.Link("PopupPageBullhorn.TextBullhotnTime", "GameMainSystem.TextBullhornTime");
            Host.Link("GameUIButton.GameObjectTextBullhornTime", "GameMainSystem.TextBullhornTime");
            Host.Link("GameUIButton.GameObjectTextBullhronTime", "GameMainSystem.TextBullhornTime");
            // ShopPage and the other popups are not in this list, so these three button links are
            // not made for them.
            foreach (string page in new[] { "QuestPage", "SelectAnimalPage", "DailyPage", "OptionPage", "AlbumPage",
                "PopupPageBackEarn", "PopupPageBullhorn", "PopupPageCommon", "PopupPageMonkey", "PopupPageMonkeyAfter",
                "PopupPageRate", "PopupPageSeed", "PopupPageWildRelease", "PopupPageWildReleaseBack" })
            {
                Host.Link(page + ".GameObjectButtonShop", "GameUIButton.GameObjectButtonShop");
                Host.Link(page + ".GameObjectButtonQuest", "GameUIButton.GameObjectButtonQuest");
                Host.Link(page + ".GameObjectButtonDaily", "GameUIButton.GameObjectButtonDaily");
            }
        });
    }

    private static void Under(string group, string name)
    {
        // With worldPositionStays false, the child keeps its local position rather than its world
        // position.
        new GameObject(name).transform.SetParent(new GameObject(group).transform, false);
    }

    private static void Hidden(string name)
    {
        new GameObject(name).SetActive(false);
    }

    /// <summary>A page or popup whose own object is its rect (field rectField): it holds the
    /// page's texts and buttons, and starts parked 3000 up, as closed pages are.</summary>
    private static void Page<T>(string rectField) where T : Component
    {
        ((RectTransform)Add<T>().transform).anchoredPosition = Vector2.up * 3000f;
        Host.Link(typeof(T).Name + "." + rectField, typeof(T).Name);
    }

    private static T Add<T>() where T : Component
    {
        // The object takes the type's name, which the Class.Field names and Program's screen
        // output depend on.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
