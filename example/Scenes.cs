// The build list of scenes. The Unity scene files are not written: each scene is one GameObject
// per class, named after the class; the stand-in engine's inspector wiring fills their fields.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.ClearScenes();
        Host.AddScene("Fake", () => Add<FakeSceneSystem>());
        Host.AddScene("Loading", () => Add<AwakeSystem>());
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
            Add<TestMode>();
            Add<LineRendererFollowMouse>();
            Add<QuestPage>();
            Add<SelectAnimalPage>();
            Add<ShopPage>();
            Add<DailyPage>();
            Add<OptionPage>();
            Add<AlbumPage>();
            Add<PopupPageAllIncome>();
            Add<PopupPageBackEarn>();
            Add<PopupPageBullhorn>();
            Add<PopupPageCommon>();
            Add<PopupPageDaimondAdd>();
            Add<PopupPageGetSeedNow>();
            Add<PopupPageMonkey>();
            Add<PopupPageMonkeyAfter>();
            Add<PopupPagePuzzle>();
            Add<PopupPagePuzzleMulti>();
            Add<PopupPageRate>();
            Add<PopupPageSeed>();
            Add<PopupPageSkipTime>();
            Add<PopupPageWildRelease>();
            Add<PopupPageWildReleaseBack>();

            // Objects the scene holds hidden until the game shows them.
            Hidden("GameUIButton.GameObjectButtonCar");
            Hidden("GameUIButton.GameObjectButtonCloseAddCount");
            Hidden("GameUIButton.AnimalCountGroup");
            Hidden("GameUIButton.GameObjectBalloonGroup");
            Hidden("GameUIButton.GameObjectMonkeyBlock");
            Hidden("GameUIButton.GameObjectBullhornBlock");
            Hidden("GameUIButton.GameObjectLogo");

            // The tutorial's groups hold some of the main screen's buttons.
            Under("NoobSystem.GameObjectLeftButtonGroup", "GameUIButton.GameObjectButtonShowAddCount");
            Under("NoobSystem.GameObjectRightButtonGroup", "GameUIButton.GameObjectButtonShop");
            Under("NoobSystem.GameObjectMonkey", "GameUIButton.GameObjectButtonMonkey");

            // Other scripts point at the main screen's own buttons.
            Host.Link("NoobSystem.GameObjectButtonDaimond", "GameUIButton.GameObjectButtonDiamond");
            Host.Link("NoobSystem.GameObjectButtonSeed", "GameUIButton.GameObjectButtonSeed");
            Host.Link("NoobSystem.ButtonQuest", "GameUIButton.GameObjectButtonQuest");
            Host.Link("NoobSystem.ButtonDaily", "GameUIButton.GameObjectButtonDaily");
            Host.Link("NoobSystem.ImageBullhorn", "GameUIButton.GameObjectButtonBullhorn");
            Host.Link("NoobSystem.ImageMonkey", "GameUIButton.GameObjectButtonMonkey");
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
        new GameObject(name).transform.SetParent(new GameObject(group).transform, false);
    }

    private static void Hidden(string name)
    {
        new GameObject(name).SetActive(false);
    }

    private static void Add<T>() where T : Component
    {
        new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
