/*
 * Handles the main game screen's buttons and on-screen effects. Start attaches a click handler to
 * each button object, and each handler plays a sound, checks its guards (the add-count flags,
 * which pages or popups are open, the tutorial step) and then opens a page or starts an event. The
 * wild release, monkey and bullhorn events first show a confirmation popup. In the editor, or
 * early in the tutorial for monkey and bullhorn, the event then runs directly; otherwise a Heyzap
 * rewarded ad runs first, and its listener starts the event only on "audio_finished".
 * IsShowAddCount and IsDoAddCount mark add-count mode and gate Update, Share and several handlers.
 * Public Show/Hide methods let other code move UI groups on or off screen, with DOTween tweens or
 * fixed anchored positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Heyzap;
using System.IO;

/// <summary>
/// 關於 遊戲主介面 的按鈕腳本
/// </summary>
public class GameUIButton : SingletonMono<GameUIButton>
{
    [SerializeField]
    private GameObject GameObjectButtonCar;                   //按鈕=野放車
    [SerializeField]
    private GameObject GameObjectButtonShowAddCount;          //按鈕=顯示數量增加模式的方法
    [SerializeField]
    private GameObject GameObjectButtonCloseAddCount;         //按鈕=關閉數量增加模式的方法
    [SerializeField]
    private GameObject GameObjectButtonDiamond;               //按鈕=前往購買鑽石頁面
    [SerializeField]
    private GameObject GameObjectButtonSeed;                  //按鈕=開啟飼料購危頁面
    [SerializeField]
    private GameObject GameObjectButtonAlbum;                 //按鈕=開啟圖鑑頁面
    [SerializeField]
    private GameObject GameObjectButtonQuest;                 //按鈕=開啟任務頁面
    [SerializeField]
    private GameObject GameObjectButtonShop;                  //按鈕=開啟商店頁面
    [SerializeField]
    private GameObject GameObjectButtonOption;                //按鈕=開啟設定-其他頁面
    [SerializeField]
    private GameObject GameObjectButtonDaily;                 //按鈕=開啟每日登入頁面
    [SerializeField]
    private GameObject GameObjectButtonShare;                 //按鈕=開啟分享截圖
    [SerializeField]
    private GameObject GameObjectButtonMonkey;                //按鈕=播放猴子事件
    [SerializeField]
    private GameObject GameObjectButtonBullhorn;              //按鈕=播放廣播事件
    [SerializeField]
    private GameObject GameObjectBigTree;                     //按下大樹以後的效果
    [SerializeField]
    private GameObject GameObjectLeaf;                        //按下大樹旁的葉子以後的效果
    [SerializeField]
    private Animator AnimatorMonkeyMain;                      //動畫控制器=移動動物的猴子
    [SerializeField]
    private Animator AnimatorMonkeySup;                      //動畫控制器=移動動物的猴子
    [SerializeField]
    private Canvas CanvasMainUI;                              //顯示主介面的畫布
    [SerializeField]
    private GameObject GameObjectBalloonGroup;                //氣球的群組
    [SerializeField]
    private Canvas CanvasTips;                                //顯示新手提示的畫布
    [SerializeField]
    private Canvas CanvasGameUI;                              //按鈕任務、設定的畫布
    [SerializeField]
    private Canvas CanvasInfo;                                //更多/鑽石等按鈕的畫布
    [SerializeField]
    private GameObject GameObjectMonkeyBlock;                 //猴子BUFF的遮罩
    [SerializeField]
    private GameObject GameObjectBullhornBlock;               //廣播BUFF的運罩
    [SerializeField]
    private GameObject GameObjectImageHaveBack;               //有額外背景的 UI 元件
    [SerializeField]
    private RectTransform RectTransformInfo;                  //更多和鑽石按鈕的父物件
    [SerializeField]
    private RectTransform RectTransformLeftGroup;             //左側 UI 元件的父物件
    [SerializeField]
    private RectTransform RectTransformButtonOption;          //設定-其他 UI 元件 的父物件
    [SerializeField]
    private RectTransform RectTransformCar;                   //野放車
    [SerializeField]
    private RectTransform RectTransformButtonShowAddCount;    //預設數量模式顯示的按鈕
    [SerializeField]
    private RectTransform RectTransformButtonHideAddCount;    //數量增加模式顯示的按鈕
    [SerializeField]
    private RectTransform RectTransformAddCountInfoGroup;     //數量增加模式的 UI 群組
    [SerializeField]
    private GameObject GameObjectLevelGroup;                  //關卡數字 UI 的父物件
    [SerializeField]
    private GameObject GameObjectTextBullhornTime;            //顯示廣播效果時間的TEXT
    [SerializeField]
    private GameObject ZooPlaceGroup;                         //動物園場景切換鈕的群組
    [SerializeField]
    private GameObject AnimalStateGroup;                      //一般動物資訊 UI 的群組
    [SerializeField]
    private GameObject AnimalCountGroup;                      //數量增加模式下的 UI 的群組
    [SerializeField]
    private NoobSystem NoobSystem;                            //新手系統
    [SerializeField]
    private RectTransform RectTransformLeaf;                  //葉子的 RectTransform
    [SerializeField]
    private RectTransform RectTransformBigTree3;              //大樹樹幹左邊
    [SerializeField]
    private RectTransform RectTransformBigTree4;              //大樹樹幹右邊
    [SerializeField]
    private Text TextMonkeyTime;                              //顯示猴子效果的剩餘時間
    [SerializeField]
    private GameObject GameObjectMonkeyTips;                  //猴子的圖示
    [SerializeField]
    private Animator AnimatorMonkeyTips;                      //猴子圖示的動畫和介面
    [SerializeField]
    private GameObject GameObjectTextBullhronTime;            //廣播時間
    [SerializeField]
    private GameObject GameObjectLogo;                        //logo

    /// <summary>
    /// Set true by ShowAddCount and false by CloseAddCount. While true, OpenDiamondBuy,
    /// OpenSeedBuy, DoMonkeyAds and DoBullhornAds return before doing anything, not even playing a
    /// sound.
    /// </summary>
    public bool IsShowAddCount;                               //是現在顯示數量增加模式的 UI

    /// <summary>
    /// Set as the last step of ShowAddCount and cleared as the last step of CloseAddCount. While
    /// true, Update returns early and Share does nothing.
    /// </summary>
    private bool IsDoAddCount;                                //是否正在進入或離開數量增加模式
    /// <summary>
    /// Set at the start of BigTreePlay and cleared only after its final 0.25 s wait, so DoBigTree
    /// ignores clicks for the whole 2 s animation.
    /// </summary>
    private bool IsPlayingBigTree;                            //是否正在播放大樹動畫
    /// <summary>
    /// Same role for LeafPlay and DoLeaf: it stays true for the full 2 s leaf swing.
    /// </summary>
    private bool IsPlayingLeaf;                               //是否正在播放葉子動畫
    private bool IsDoingMonkey;                               //是否正在猴子動畫
    /// <summary>
    /// Becomes true on the first ShowCar call, so the move and horn sounds from WaitPlayCarHorn
    /// play only on that first call.
    /// </summary>
    private bool IsShowCar;                                   //是否顯示過野放車

    /// <summary>
    /// Handlers are added with +=, so each button gets exactly one callback per Start run. Start
    /// runs once per component instance, so every button here ends up with a single handler.
    /// </summary>
    void Start()
    {
        //初始化
        TextMonkeyTime.text = string.Empty;
        //按鈕顯示加入野放車
        EventTriggerListener.Get(GameObjectButtonCar).onClick += ShowWildRelease;
        //按鈕顯示加入動物的方案
        EventTriggerListener.Get(GameObjectButtonShowAddCount).onClick += ShowAddCount;
        //按鈕顯示加入關閉動物的方案
        EventTriggerListener.Get(GameObjectButtonCloseAddCount).onClick += CloseAddCount;
        //按鈕 - 透過鑽石購買物品
        EventTriggerListener.Get(GameObjectButtonDiamond).onClick += OpenDiamondBuy;
        //按鈕 - 透過飼料購買物品
        EventTriggerListener.Get(GameObjectButtonSeed).onClick += OpenSeedBuy;
        //按鈕 - 顯示圖鑑介面
        EventTriggerListener.Get(GameObjectButtonAlbum).onClick += ShowAlbumPage;
        //按鈕 - 顯示每日登入介面
        EventTriggerListener.Get(GameObjectButtonDaily).onClick += ShowDailyPage;
        //按鈕 - 顯示任務介面
        EventTriggerListener.Get(GameObjectButtonQuest).onClick += ShowQuestPage;
        //按鈕 - 顯示商店介面
        EventTriggerListener.Get(GameObjectButtonShop).onClick += ShowShopPage;
        //按鈕 - 顯示設定-其他介面
        EventTriggerListener.Get(GameObjectButtonOption).onClick += ShowOptionPage;
        //按住大樹的特效
        EventTriggerListener.Get(GameObjectBigTree).onClick += DoBigTree;
        //按住樹旁邊葉子的特效
        EventTriggerListener.Get(GameObjectLeaf).onClick += DoLeaf;
        //按鈕 - 播放猴子事件
        EventTriggerListener.Get(GameObjectButtonMonkey).onClick += DoMonkeyAds;
        //按鈕 - 播放廣播事件
        EventTriggerListener.Get(GameObjectButtonBullhorn).onClick += DoBullhornAds;
        //按鈕 - 分享
        EventTriggerListener.Get(GameObjectButtonShare).onClick += Share;
    }

    /// <summary>
    /// Runs every frame and keeps the background image and the share button in step with IsOpen9TH.
    /// When the flag is on and add-count mode is active, the method returns at once, so the
    /// option-page check at the end is skipped too.
    /// </summary>
    void Update()
    {
        //顯示試用完版本的圖片
        if (Singleton<PlayerDataSystem>.Instance.IsOpen9TH)
        {
            //增加動物數量時
            if (IsDoAddCount)
            {
                // Leaving here stops Update from turning the share button back on after
                // ShowAddCount hid it. Example: IsOpen9TH true and IsDoAddCount true, so nothing
                // changes and the button stays hidden until CloseAddCount shows it again.
                return;
            }

            //無批註情況
            if (!GameObjectImageHaveBack.activeSelf)
            {
                // The activeSelf checks around each SetActive call mean the objects are only
                // touched when their state actually has to change.
                GameObjectImageHaveBack.SetActive(true);
            }

            //無分享情況
            if (!GameObjectButtonShare.activeSelf)
            {
                GameObjectButtonShare.SetActive(true);
            }
        }
        else
        {
            //有批註情況
            if (GameObjectImageHaveBack.activeSelf)
            {
                GameObjectImageHaveBack.SetActive(false);
            }

            //有分享情況
            if (GameObjectButtonShare.activeSelf)
            {
                GameObjectButtonShare.SetActive(false);
            }
        }

        //在設定介面裡不顯示分享功能
        if (UIPage<OptionPage>.Instance.IsOpenPage && GameObjectButtonShare.activeSelf)
        {
            // This runs after the blocks above, so even if the share button was switched on
            // earlier in this frame, an open OptionPage hides it again before the frame is drawn.
            GameObjectButtonShare.SetActive(false);
        }
    }

    /// <summary>
    /// 顯示野放車
    /// </summary>
    private void ShowWildRelease(GameObject gameObjectClick)
    {
        //音效
        MusicManager.Instance.PlaySound(SoundName.Button);

        //新手系統
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Do_Wild_Release)
        {
            // During the wild-release tutorial step, clicking the car clears the current tutorial
            // tip before the popup opens.
            NoobSystem.Instance.FalseTips();
        }

        // In the editor, both branches of the time check call DoWildRelease directly, so no ad is
        // shown. On a device, DateTime.Compare returns 0 or more when WildReleaseTime is now or
        // later. Example: WildReleaseTime one hour ahead gives Compare = 1, so an ad must finish
        // first. A time already passed gives -1, and the release runs without an ad. If the player
        // declines the popup, nothing happens.
        if (Application.isEditor)
        {
            PopupPageWildRelease.Instance.OpenPage(new PopupAfterClickWildRelease((bool clickYes) =>
                {
                    if (clickYes)
                    {
                        if (DateTime.Compare(PlayerDataSystem.Instance.WildReleaseTime, UnbiasedTime.Instance.Now()) >= 0)
                        {
                            DoWildRelease();
                            Debug.Log("See Wild Release ads");
                        }
                        else
                        {
                            DoWildRelease();
                        }
                    }
                }));
        }
        else
        {
            PopupPageWildRelease.Instance.OpenPage(new PopupAfterClickWildRelease((bool clickYes) =>
            {
                if (clickYes)
                {
                    if (DateTime.Compare(PlayerDataSystem.Instance.WildReleaseTime, UnbiasedTime.Instance.Now()) >= 0)
                    {
                        Debug.Log("See Wild Release ads");
                        AdsSystem.Instance.ShowAds(WildReleaseAdDisplayListener());
                    }
                    else
                    {
                        DoWildRelease();
                    }
                }
            }));
        }
    }
        
    /// <summary>
    /// Builds the Heyzap ad callback for the wild release. "failed" and "fetch_failed" open a
    /// warning popup with two localized texts, "audio_finished" runs DoWildRelease, and any other
    /// state is only logged.
    /// </summary>
    private HZIncentivizedAd.AdDisplayListener WildReleaseAdDisplayListener()
    {
        return delegate (string adState, string adTag)
        {
            Debug.Log("AdDisplayListener " + adState + " " + adTag);

            if (adState.Equals("failed") || adState.Equals("fetch_failed"))
            {
                PopupPageCommon.Instance.OpenPage(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000011),
                    SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000012),
                    PopupPageCommonIconName.Warning);
            }
            if (adState.Equals("audio_finished"))
            {
                DoWildRelease();
            }
        };
    }

    /// <summary>
    /// 當玩家支付一次搶走動物的廣告後，透過野放車將動物統統搶走
    /// </summary>
    private void DoWildRelease()
    {
        //加入禮物箱
        AddBox();

        // The monkey "Run" animations and the wild-release music start together with the release.
        MusicManager.Instance.PlayBGM(BGMName.WildRelease, true);
        AnimatorMonkeyMain.Play("Run");
        AnimatorMonkeySup.Play("monkey_run");

        //關閉所有 UI
        CanvasMainUI.enabled = false;
        // The canvases are disabled rather than their objects deactivated, so the UI stops drawing
        // while its scripts stay active.
        CanvasTips.enabled = false;
        CanvasGameUI.enabled = false;
        CanvasInfo.enabled = false;
        GameObjectTextBullhornTime.SetActive(false);

        //隱藏所有 UI
        GameObjectMonkeyBlock.SetActive(true);
        // These blocking objects are switched on together with the canvases being hidden, so the
        // monkey and bullhorn controls stop responding for the length of the release.
        GameObjectBullhornBlock.SetActive(true);

        //是否在執行搶走動物的動畫
        ZooGroup.Instance.IsDoWildRelease = true;
        // IsDoWildRelease is set before the coroutine starts, so the coroutine sees it from its
        // first step. Wait15ReplayMonkey also reads this flag and keeps the monkey from walking
        // back in during a release. The coroutine is started on this component, so it runs for as
        // long as this object stays active.
        StartCoroutine(ZooGroup.Instance.CheckRunWildRelease());
    }

    /// <summary>
    /// 點擊以後進的數量增加模式
    /// </summary>
    private void ShowAddCount(GameObject gameObjectClick)
    {
        MusicManager.Instance.PlaySound(SoundName.Button);
        // Swaps the open and close buttons and the info groups through AddCountUIEvent, then
        // records the mode in IsShowAddCount.
        AddCountUIEvent(true);
        IsShowAddCount = true;

        ZooGroup.Instance.HideAnimal();
        // DOKill stops any running tween on the group, so a quick close and reopen does not leave
        // two tweens moving it. The group slides to (260, 30) over 0.25 s. CloseAddCount snaps it
        // back to (260, -1000) with no tween.
        RectTransformAddCountInfoGroup.DOKill();
        RectTransformAddCountInfoGroup.DOAnchorPos(Vector2.right * 260f + Vector2.up * 30f, 0.25f);

        // Shop and share are hidden while counts are being added. Update keeps share hidden
        // because IsDoAddCount is set at the end of this method.
        GameObjectButtonShop.SetActive(false);
        GameObjectButtonShare.SetActive(false);

        // NoobStep is compared with >=, so this depends on the order of the NoobStepName values.
        // The car button is hidden only once the tutorial has reached the wild-release step and
        // the sixth place is open. CloseAddCount shows it again under exactly the same condition.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.Do_Wild_Release && Singleton<PlayerDataSystem>.Instance.IsOpen6Place)
        {
            GameObjectButtonCar.SetActive(false);
        }

        // Daily and Quest are hidden only after the tutorial is cleared, which matches the
        // condition under which CloseAddCount shows them again.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.Clear)
        {
            GameObjectButtonDaily.SetActive(false);
            GameObjectButtonQuest.SetActive(false);
        }

        //新手系統
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Add_5_Elephant)
        {
            // At the add-five-elephants tutorial step, the tutorial hand moves to (-105, -300) and
            // a mask of size 3 is placed at (-245, -220) in add-count mode.
            NoobSystem.Instance.SetTipsHandPos(Vector2.right * -105f + Vector2.up * -300f);
            NoobSystem.Instance.SetTipsMask(new Vector2(-245f, -220f), 3f);
        }

        if (GameObjectMonkeyTips.activeSelf)
        {
            // The monkey tip plays "Hide" on entering add-count mode. CloseAddCount plays
            // "MonkeyTips" to bring it back.
            AnimatorMonkeyTips.Play("Hide");
        }

        IsDoAddCount = true;
    }

    /// <summary>
    /// 關閉數量增加模式的按鈕
    /// </summary>
    public void CloseAddCount(GameObject gameObjectClick)
    {
        // Public so other code can leave add-count mode. It undoes ShowAddCount step by step,
        // except that the info group is snapped off screen instead of tweened.
        MusicManager.Instance.PlaySound(SoundName.Button);
        AddCountUIEvent(false);
        IsShowAddCount = false;
        ZooGroup.Instance.ShowAnimal();
        GameObjectButtonShop.SetActive(true);
        GameObjectButtonShare.SetActive(true);

        //新手系統 - 開啟
        if(Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_Add_Mode)
        {
            // At the close-add-mode tutorial step, closing the mode lets the tutorial check its
            // page state and move on.
            NoobSystem.Instance.CheckClosePage();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.Do_Wild_Release && Singleton<PlayerDataSystem>.Instance.IsOpen6Place)
        {
            GameObjectButtonCar.SetActive(true);
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.Clear)
        {
            GameObjectButtonDaily.SetActive(true);
            GameObjectButtonQuest.SetActive(true);
        }

        //檢查可以領獎和可以完成任務的按鈕
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.Clear)
        {
            // After the tutorial is cleared, returning to the normal view refreshes the
            // daily-reward and new-quest checks on their pages.
            UIPage<DailyPage>.Instance.CheckCanGet();
            UIPage<QuestPage>.Instance.CheckHaveNewQuest();
        }

        //新手系統
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Unlock_2nd_Place)
        {
            // At the unlock-second-place tutorial step, the current tip is cleared when the player
            // leaves add-count mode.
            NoobSystem.Instance.FalseTips();
        }

        if (GameObjectMonkeyTips.activeSelf)
        {
            AnimatorMonkeyTips.Play("MonkeyTips");
        }

        RectTransformAddCountInfoGroup.DOKill();
        // DOKill comes first, so an unfinished open tween from ShowAddCount cannot pull the group
        // back on screen after it has been placed at y = -1000.
        RectTransformAddCountInfoGroup.anchoredPosition = Vector2.right * 260f + Vector2.up * -1000f;
        IsDoAddCount = false;
    }

    /// <summary>
    /// 前往可購買方案的頁面
    /// </summary>
    private void OpenDiamondBuy(GameObject gameObjectClick)
    {
        // The guards return silently in this order: add-count mode, shop already open, then any
        // puzzle or skip-time popup open.
        if (IsShowAddCount)
        {
            return;
        }

        if (UIPage<ShopPage>.Instance.IsOpenPage)
        {
            return;
        }

        if (PopupPagePuzzle.Instance.IsOpen || PopupPagePuzzleMulti.Instance.IsOpen || PopupPageSkipTime.Instance.IsOpen)
        {
            return;
        }

        // ShowOptionPage stores the page it was opened from in LastPageName. Clearing it here
        // drops that stored page before the shop opens.
        PlayerPrefsManager.LastPageName = string.Empty;

        MusicManager.Instance.PlaySound(SoundName.Button);

        //如果有頁面再使用就關閉，讓此頁面可以開啟
        if (UIPageManager.Instance.HavePageOpen())
        {
            // Other pages are closed with the name of the page about to open, and any open popups
            // are closed as well, before the shop opens.
            UIPageManager.Instance.CloseAllPage("ShopPage");
        }
        if (UIPageManager.Instance.HavePopupOpen())
        {
            UIPageManager.Instance.CloseAllPopup();
        }

        // The page is opened first and then switched to the diamond section, so the switch acts on
        // a page that is already open.
        UIPage<ShopPage>.Instance.OpenPage();
        UIPage<ShopPage>.Instance.SwitchToDaimondAdd();
    }

    /// <summary>
    /// 開啟飼料購買頁面
    /// </summary>
    private void OpenSeedBuy(GameObject gameObjectClick)
    {
        if (IsShowAddCount)
        {
            return;
        }

        // A second click while the seed popup is already open does nothing.
        if (PopupPageSeed.Instance.IsOpen)
        {
            return;
        }

        if (PopupPagePuzzle.Instance.IsOpen || PopupPagePuzzleMulti.Instance.IsOpen || PopupPageSkipTime.Instance.IsOpen)
        {
            return;
        }

        PlayerPrefsManager.LastPageName = string.Empty;

        MusicManager.Instance.PlaySound(SoundName.Button);

        //如果有頁面再使用就關閉，讓此頁面可以開啟
        if (UIPageManager.Instance.HavePageOpen())
        {
            // The pages are closed with an empty name, unlike the UIPage handlers, because the
            // seed view opened below is a popup.
            UIPageManager.Instance.CloseAllPage(string.Empty);
        }
        if (UIPageManager.Instance.HavePopupOpen())
        {
            UIPageManager.Instance.CloseAllPopup();
        }

        PopupPageSeed.Instance.OpenPage();
    }

    /// <summary>
    /// 開啟圖鑑頁面
    /// </summary>
    private void ShowAlbumPage(GameObject gameObjectClick)
    {
        // Returns if the album is already open or a puzzle popup is showing. Otherwise the sound
        // plays, LastPageName is cleared and other pages and popups are closed.
        if (UIPage<AlbumPage>.Instance.IsOpenPage)
        {
            return;
        }

        if(PopupPagePuzzle.Instance.IsOpen || PopupPagePuzzleMulti.Instance.IsOpen)
        {
            return;
        }

        MusicManager.Instance.PlaySound(SoundName.Button);

        PlayerPrefsManager.LastPageName = string.Empty;

        //如果有頁面再使用就關閉，讓此頁面可以開啟
        if (UIPageManager.Instance.HavePageOpen())
        {
            UIPageManager.Instance.CloseAllPage("AlbumPage");
        }
        if (UIPageManager.Instance.HavePopupOpen())
        {
            UIPageManager.Instance.CloseAllPopup();
        }

        UIPage<AlbumPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 開啟任務頁面
    /// </summary>
    private void ShowQuestPage(GameObject gameObjectClick)
    {
        // Quest and Daily cannot be opened before the tutorial is cleared, and clicks before then
        // do nothing, not even the sound. Open popups are left as they are.
        if(Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Clear)
        {
            return;
        }

        MusicManager.Instance.PlaySound(SoundName.Button);

        //沒有要 PlayerPrefsManager.LastPageName = string.Empty; 是為了讓任務-設定-任務

        //如果有頁面再使用就關閉，讓此頁面可以開啟
        if (UIPageManager.Instance.HavePageOpen())
        {
            UIPageManager.Instance.CloseAllPage("QuestPage");
        }

        UIPage<QuestPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 開啟每日登入頁面
    /// </summary>
    private void ShowDailyPage(GameObject gameObjectClick)
    {
        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Clear)
        {
            return;
        }

        MusicManager.Instance.PlaySound(SoundName.Button);

        //沒有要 PlayerPrefsManager.LastPageName = string.Empty; 是為了讓任務-設定-任務

        //如果有頁面再使用就關閉，讓此頁面可以開啟
        if (UIPageManager.Instance.HavePageOpen())
        {
            UIPageManager.Instance.CloseAllPage("DailyPage");
        }

        UIPage<DailyPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 開啟商店頁面
    /// </summary>
    private void ShowShopPage(GameObject gameObjectClick)
    {
        // Shop has no guards. It always closes other open pages and then opens, and it leaves
        // LastPageName as it was.
        MusicManager.Instance.PlaySound(SoundName.Button);

        if (UIPageManager.Instance.HavePageOpen())
        {
            UIPageManager.Instance.CloseAllPage("ShopPage");
        }

        UIPage<ShopPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 開啟遊戲設定頁面的其他功能欄位
    /// </summary>
    private void ShowOptionPage(GameObject gameObjectClick)
    {
        MusicManager.Instance.PlaySound(SoundName.Button);

        // The open page is recorded in a fixed priority order: Shop, Quest, Album, Daily. Example:
        // with Quest open, LastPageName becomes "Quest". If none of the four is open, LastPageName
        // keeps its earlier value.
        if (UIPageManager.Instance.HavePageOpen())
        {
            //紀錄從哪個頁面開啟介面 - 目前開啟的頁面分別為 商店、任務、圖鑑、每日
            if (UIPage<ShopPage>.Instance.IsOpenPage)
            {
                PlayerPrefsManager.LastPageName = "Shop";
            }
            else if (UIPage<QuestPage>.Instance.IsOpenPage)
            {
                PlayerPrefsManager.LastPageName = "Quest";
            }
            else if (UIPage<AlbumPage>.Instance.IsOpenPage)
            {
                PlayerPrefsManager.LastPageName = "Album";
            }
            else if (UIPage<DailyPage>.Instance.IsOpenPage)
            {
                PlayerPrefsManager.LastPageName = "Daily";
            }

            UIPageManager.Instance.CloseAllPage("OptionPage");
        }

        UIPage<OptionPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 將動物園截圖
    /// </summary>
    private void Share(GameObject gameObjectClick)
    {
        //數量增加時不能分享
        if (IsDoAddCount)
        {
            // Sharing is refused while add-count mode is active. Update hides the share button in
            // that mode in any case.
            return;
        }

        //關閉所有 UI
        CanvasMainUI.enabled = false;
        CanvasGameUI.enabled = false;
        CanvasTips.enabled = false;
        CanvasInfo.enabled = false;
        GameObjectTextBullhronTime.SetActive(false);
        // Every canvas is hidden and the logo shown, so the capture shows the zoo with the logo
        // only. WaitScreenShot reverses all of these steps.
        GameObjectLogo.SetActive(true);

        if (File.Exists(Application.persistentDataPath + "/ScreenShot.png"))
        {
            // The old file is deleted first, so the existence check in WaitScreenShot only
            // succeeds once the new capture has been written. The capture is given a bare file
            // name, and the code expects it to appear under persistentDataPath.
            File.Delete(Application.persistentDataPath + "/ScreenShot.png");
        }

        //影響場景
        ScreenCapture.CaptureScreenshot("ScreenShot.png");

        //等待畫面擷圖結束並開啟分享功能
        StartCoroutine(WaitScreenShot());
    }

    /// <summary>
    /// 等待 ScreenShot.png 存入 persistentDataPath
    /// 約等待 5 秒，如果成功則提供分享功能
    /// </summary>
    private IEnumerator WaitScreenShot()
    {
        // Polls until the screenshot file exists, adding one frame's deltaTime to Timer on each
        // pass and stopping once Timer reaches 5. Example: at a steady 0.02 s per frame, the cap
        // is reached after 250 passes.
        float Timer = 0f;
        while (!File.Exists(Application.persistentDataPath + "/ScreenShot.png"))
        {
            yield return new WaitForSeconds(Time.deltaTime);
            Timer += Time.deltaTime;
            if (Timer >= 5f)
            {
                break;
            }
            yield return null;
        }

        Timer = 0f;

        if (File.Exists(Application.persistentDataPath + "/ScreenShot.png"))
        {
            // The native share sheet opens only if the file was found. If the wait timed out, no
            // share happens, but the UI is still restored.
            NativeShare.Share(Application.persistentDataPath + "/ScreenShot.png", string.Empty, string.Empty, true, "nativeshare.zootown");
        }
        //開啟所有 UI
        CanvasMainUI.enabled = true;
        // Re-enables the same canvases Share disabled and hides the logo again, whether the share
        // went ahead or not.
        CanvasGameUI.enabled = true;
        CanvasTips.enabled = true;
        CanvasInfo.enabled = true;
        GameObjectTextBullhronTime.SetActive(true);
        GameObjectLogo.SetActive(false);
    }

    /// <summary>
    /// 點擊大樹，但是因為動畫尚未播完而無法開始下一次的動作
    /// </summary>
    private void DoBigTree(GameObject gameObjectClick)
    {
        // A click is accepted only when no animation is running. The quest tree counter grows only
        // for accepted clicks, so rapid taps during the 2 s animation do not count.
        if (!IsPlayingBigTree)
        {
            StartCoroutine(BigTreePlay());
            UIPage<QuestPage>.Instance.AddTreeCount();
        }
    }

    /// <summary>
    /// 實際撥放大樹的方法
    /// </summary>
    private IEnumerator BigTreePlay()
    {
        // The two trunk halves scale to 1.1 and swing in opposite directions between +2 and -2
        // degrees. Each wait equals the length of the tweens just started, so each step begins
        // when the previous one ends: 0.25 + 0.5 + 0.5 + 0.5 + 0.25 = 2.0 s.
        IsPlayingBigTree = true;
        RectTransformBigTree3.DOScale(Vector3.one * 1.1f, 0.25f);
        RectTransformBigTree3.DORotate(Vector3.forward * 2f, 0.25f);
        RectTransformBigTree4.DOScale(Vector3.one * 1.1f, 0.25f);
        RectTransformBigTree4.DORotate(Vector3.forward * -2f, 0.25f);

        yield return new WaitForSeconds(0.25f);

        RectTransformBigTree3.DORotate(Vector3.forward * -2f, 0.5f);
        RectTransformBigTree4.DORotate(Vector3.forward * 2f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        RectTransformBigTree3.DORotate(Vector3.forward * 2f, 0.5f);
        RectTransformBigTree4.DORotate(Vector3.forward * -2f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        RectTransformBigTree3.DORotate(Vector3.forward * -2f, 0.5f);
        RectTransformBigTree4.DORotate(Vector3.forward * 2f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        // The last step returns both halves to scale 1 and 0 degrees, so the next click starts
        // from the resting pose.
        RectTransformBigTree3.DOScale(Vector3.one, 0.25f);
        RectTransformBigTree3.DORotate(Vector3.forward * 0f, 0.25f);
        RectTransformBigTree4.DOScale(Vector3.one, 0.25f);
        RectTransformBigTree4.DORotate(Vector3.forward * 0f, 0.25f);

        yield return new WaitForSeconds(0.25f);

        // The flag is cleared only after the reset tweens have finished, which keeps DoBigTree
        // from starting a new run while the tree is still moving.
        IsPlayingBigTree = false;
    }

    /// <summary>
    /// 點擊大樹旁的葉子，但是因為動畫尚未播完而無法開始下一次的動作
    /// </summary>
    private void DoLeaf(GameObject gameObjectClick)
    {
        if (!IsPlayingLeaf)
        {
            StartCoroutine(LeafPlay());
            // As with the tree, the leaf counter in the quest page grows only when a new animation
            // actually starts.
            UIPage<QuestPage>.Instance.AddLeafCount();
        }
    }

    //葉子動態
    private IEnumerator LeafPlay()
    {
        // Same timing as BigTreePlay (2.0 s in total), but a single leaf swings between +20 and
        // -20 degrees with no scaling, and it ends at 0 degrees.
        IsPlayingLeaf = true;

        RectTransformLeaf.DORotate(Vector3.forward * 20f, 0.25f);

        yield return new WaitForSeconds(0.25f);

        RectTransformLeaf.DORotate(Vector3.forward * -20f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        RectTransformLeaf.DORotate(Vector3.forward * 20f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        RectTransformLeaf.DORotate(Vector3.forward * -20f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        RectTransformLeaf.DORotate(Vector3.forward * 0f, 0.25f);

        yield return new WaitForSeconds(0.25f);

        IsPlayingLeaf = false;
    }

    /// <summary>
    /// 點擊後進行猴子事件
    /// </summary>
    private void DoMonkeyAds(GameObject gameObjectClick)
    {
        if (IsShowAddCount)
        {
            return;
        }

        // Returns while IsDoingMonkey is true; otherwise the guard does not stop the click.
        if (IsDoingMonkey)
        {
            return;
        }

        MusicManager.Instance.PlaySound(SoundName.Button);

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Use_Monkey)
        {
            // At the use-monkey tutorial step, the step moves on by one value and the tip is
            // cleared. The check below then sees the new step.
            Singleton<PlayerDataSystem>.Instance.NoobStep++;
            NoobSystem.Instance.FalseTips();
        }

        // The editor, or any tutorial step up to and including Finish_Monkey, runs the monkey
        // event straight after the popup is confirmed. Any later step needs a finished rewarded ad
        // first.
        if (Application.isEditor || Singleton<PlayerDataSystem>.Instance.NoobStep <= NoobStepName.Finish_Monkey)
        {
            PopupPageMonkey.Instance.OpenPage(new PopupAfterClickMonkey((bool isClickYes) =>
                {
                    if (isClickYes)
                    {
                        MonkeyDo();
                    }
                }));
        }
        else
        {
            PopupPageMonkey.Instance.OpenPage(new PopupAfterClickMonkey((bool isClickYes) =>
                {
                    if (isClickYes)
                    {
                        AdsSystem.Instance.ShowAds(MonkeyAdDisplayListener());
                    }
                }));
        }

    }

    /// <summary>
    /// Same ad callback shape as WildReleaseAdDisplayListener, but "audio_finished" starts
    /// MonkeyDo.
    /// </summary>
    private HZIncentivizedAd.AdDisplayListener MonkeyAdDisplayListener()
    {
        return delegate (string adState, string adTag)
        {
            Debug.Log("AdDisplayListener " + adState + " " + adTag);

            if (adState.Equals("failed") || adState.Equals("fetch_failed"))
            {
                PopupPageCommon.Instance.OpenPage(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000011),
                    SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000012),
                    PopupPageCommonIconName.Warning);
            }
            if (adState.Equals("audio_finished"))
            {
                MonkeyDo();
            }
        };
    }

    private void MonkeyDo()
    {
        //增加禮物箱
        AddBox();

        // The quest's monkey counter is raised before the event coroutine starts.
        UIPage<QuestPage>.Instance.AddMonkey();
        StartCoroutine(MonkeyEvent());
    }

    private IEnumerator MonkeyEvent()
    {
        AnimatorMonkeyMain.Play("Run");
        AnimatorMonkeySup.Play("monkey_run");
        MusicManager.Instance.PlayBGM(BGMName.Monkey, true);

        // Turns on double running speed for the animals and sets their animator speed to 10. Both
        // are reset only in the MonkeyAfter popup callback. DoBullhornAds reads IsRunSpeedDouble
        // and refuses to run while it is true.
        ZooGroup.Instance.IsRunSpeedDouble = true; //啟動動物兩倍動畫-跑步
        ZooGroup.Instance.AnimalAnimatorSpeed(10f); //啟動動物加速動畫-動作

        CanvasMainUI.enabled = false;
        CanvasInfo.enabled = false;

        GameObjectBalloonGroup.SetActive(true);

        // Counts down 20 times with 1 s waits, about 20 s in all. The text is a localized label, a
        // new line, then the seconds, for example the label followed by "20s", down to "1s".
        for (int i = 20; i > 0; i--)
        {
            TextMonkeyTime.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000041) + "\n" + i.ToString() + "s";
            yield return new WaitForSeconds(1f);
        }

        TextMonkeyTime.text = string.Empty;

        // The cleanup below runs only when the MonkeyAfter popup calls back, so the animals stay
        // fast and the balloons stay visible until the player closes that popup.
        PopupPageMonkeyAfter.Instance.OpenPage(new PopupPageMonkeyAfterClick(() =>
        {
            // The 15-minute cooldown starts first, hiding the monkey button before the rest of the
            // cleanup runs.
            StartCoroutine(Wait15ReplayMonkey());

            ZooGroup.Instance.IsRunSpeedDouble = false; //關閉動物兩倍動畫-跑步
            ZooGroup.Instance.AnimalAnimatorSpeed(1f); //關閉動物加速動畫-動作

            CanvasMainUI.enabled = true;
            CanvasInfo.enabled = true;

            // DoubleSpeedEarn in PlayerPrefsManager is reset to 0 when the event ends.
            PlayerPrefsManager.DoubleSpeedEarn = 0;

            GameObjectBalloonGroup.SetActive(false);

            GameMainSystem.Instance.CheckMainMusic();

            // At the finish-monkey tutorial step, closing the popup lets the tutorial check its
            // page state and move on.
            if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey)
            {
                NoobSystem.Instance.CheckClosePage();
            }
        }));
    }

    private IEnumerator Wait15ReplayMonkey()
    {
        // Hides the button, then waits 15 * 60 = 900 s. WaitForSeconds counts scaled game time, so
        // the wait is in game time rather than real time.
        GameObjectButtonMonkey.SetActive(false);
        yield return new WaitForSeconds(15 * 60);

        // If a wild release is running when the wait ends, the monkey does not walk back in and
        // the button stays hidden.
        if (!ZooGroup.Instance.IsDoWildRelease)
        {
            AnimatorMonkeyMain.Play("WalkIn");
            AnimatorMonkeySup.Play("monkey_walkin");
            GameObjectButtonMonkey.SetActive(true);
        }
    }

    private void DoBullhornAds(GameObject gameObjectClick)
    {
        if (IsShowAddCount)
        {
            return;
        }
        
        //場景BUFF效果中
        if (ZooGroup.Instance.IsRunSpeedDouble)
        {
            // The bullhorn cannot be used while the monkey event has the animals at double speed.
            return;
        }

        MusicManager.Instance.PlaySound(SoundName.Button);

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Use_Bullhorn)
        {
            // Same tutorial handling as the monkey button: the step advances before the check
            // below, so that check sees the new step.
            Singleton<PlayerDataSystem>.Instance.NoobStep++;
            NoobSystem.Instance.FalseTips();
        }

        // The editor, or any tutorial step up to and including Finish_Bullhorn, runs the bullhorn
        // event without an ad. Any later step needs a finished rewarded ad first.
        if (Application.isEditor || Singleton<PlayerDataSystem>.Instance.NoobStep <= NoobStepName.Finish_Bullhorn)
        {
            PopupPageBullhorn.Instance.OpenPage(new PopupAfterClickBullhorn((bool isClickYes) =>
                {
                    if (isClickYes)
                    {
                        BullhornEvent();
                    }
                }));
        }
        else
        {
            PopupPageBullhorn.Instance.OpenPage(new PopupAfterClickBullhorn((bool isClickYes) =>
                {
                    if (isClickYes)
                    {
                        AdsSystem.Instance.ShowAds(BullhornAdDisplayListener());
                    }
                }));
        }

    }

    /// <summary>
    /// Same ad callback shape as the other listeners; "audio_finished" runs BullhornEvent.
    /// </summary>
    private HZIncentivizedAd.AdDisplayListener BullhornAdDisplayListener()
    {
        return delegate (string adState, string adTag)
        {
            Debug.Log("AdDisplayListener " + adState + " " + adTag);

            if (adState.Equals("failed") || adState.Equals("fetch_failed"))
            {
                PopupPageCommon.Instance.OpenPage(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000011),
                    SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000012),
                    PopupPageCommonIconName.Warning);
            }
            if (adState.Equals("audio_finished"))
            {
                BullhornEvent();
            }
        };
    }

    private void BullhornEvent()
    {
        //增加禮物箱
        AddBox();

        UIPage<QuestPage>.Instance.AddBullhorn();
        // Works out the whole seconds remaining until CloudEndTime from the tick difference.
        int secondsLeft = (int)new TimeSpan(Singleton<PlayerDataSystem>.Instance.CloudEndTime.Ticks - UnbiasedTime.Instance.Now().Ticks).TotalSeconds;

        // If the effect has already ended, the end time restarts from now, so the 4 hours are
        // added to the present time and not to a past time. Example: with 1 h left, the new end is
        // 5 h from now. If it expired 2 h ago, the new end is 4 h from now.
        if(secondsLeft<=0)
        {
            Singleton<PlayerDataSystem>.Instance.CloudEndTime = UnbiasedTime.Instance.Now();
        }
        Singleton<PlayerDataSystem>.Instance.CloudEndTime = Singleton<PlayerDataSystem>.Instance.CloudEndTime.AddHours(4);

        if(Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Use_Monkey)
        {
            // At the use-monkey tutorial step, the tutorial hand moves to (-450, 180) and a mask
            // of size 2 is placed at (-590, 240) after the bullhorn is used.
            NoobSystem.Instance.SetTipsHandPos(Vector2.right * -450f + Vector2.up * 180f);
            NoobSystem.Instance.SetTipsMask(new Vector2(-590f, 240f), 2f);
        }
        // CheckMainMusic is called after the bullhorn end time changes, as MonkeyEvent does when
        // its effect ends.
        GameMainSystem.Instance.CheckMainMusic();
    }

    public void ShowInfo()
    {
        // Every show/hide pair here calls DOKill before tweening, so a reversal in the middle of a
        // slide takes over from the running tween. This group slides between x = -25 (shown) and x
        // = -500 (hidden) over 0.25 s.
        RectTransformInfo.DOKill();
        RectTransformInfo.DOAnchorPos(Vector2.left * 25f, 0.25f);
    }

    public void HideInfo()
    {
        RectTransformInfo.DOKill();
        RectTransformInfo.DOAnchorPos(Vector2.right * -500f, 0.25f);
    }

    public void ShowLeftGroup()
    {
        RectTransformLeftGroup.DOKill();
        // The left group slides between (960, 540) when shown and (-1000, 540) when hidden.
        RectTransformLeftGroup.DOAnchorPos(Vector2.right * 960f + Vector2.up * 540f, 0.25f);
    }

    public void HideLeftGroup()
    {
        RectTransformLeftGroup.DOKill();
        RectTransformLeftGroup.DOAnchorPos(Vector2.right * -1000f + Vector2.up * 540f, 0.25f);
    }

    public void ShowLevelGroup()
    {
        GameObjectLevelGroup.SetActive(true);
    }

    public void HideLevelGroup()
    {
        GameObjectLevelGroup.SetActive(false);
    }

    public void ShowButtonOption()
    {
        // The option button snaps into place with no tween: x = -90 when shown and x = 1000 when
        // hidden, with y = -165 in both cases.
        RectTransformButtonOption.anchoredPosition = Vector2.right * -90f + Vector2.up * -165f;
    }

    public void HideButtonOption()
    {
        RectTransformButtonOption.anchoredPosition = Vector2.right * 1000f + Vector2.up * -165f;
    }

    public void ShowCar()
    {
        //在新手教學時讓遮罩失效
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Do_Wild_Release)
        {
            // During the wild-release tutorial step, ActiveBlock is called before the car moves
            // in, and WaitShowWildReleaseNoob calls InactiveBlock after it has arrived.
            NoobSystem.Instance.ActiveBlock();
        }

        if (!IsShowCar)
        {
            StartCoroutine(WaitPlayCarHorn());
        }

        IsShowCar = true;

        // The car drives to (103, 213) over 1 s, and its button becomes clickable only when the
        // tween completes, so it cannot be clicked while it is still moving.
        RectTransformCar.DOAnchorPos(Vector2.right * 103f + Vector2.up * 213f, 1.0f).OnComplete(() =>
        {
            //按鈕顯示
            GameObjectButtonCar.SetActive(true);

            //在新手教學時讓遮罩生效
            if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Do_Wild_Release)
            {
                StartCoroutine(WaitShowWildReleaseNoob());
            }
        });
    }

    private IEnumerator WaitPlayCarHorn()
    {
        // The sounds are timed from the call: the move sound at 0.25 s and the horn at 0.25 + 1.25
        // = 1.5 s, which is half a second after the 1 s drive has ended.
        yield return new WaitForSeconds(0.25f);
        MusicManager.Instance.PlaySound(SoundName.CarMove);
        yield return new WaitForSeconds(1.25f);
        MusicManager.Instance.PlaySound(SoundName.CarHorn);
    }

    public void HideCar()
    {
        MusicManager.Instance.PlaySound(SoundName.CarMove);
        // Plays the move sound and drives the car to x = -261 over 1 s.
        RectTransformCar.DOAnchorPos(Vector2.right * -261f, 1.0f);
    }

    //前往提示圖示的座標時所需要的停頓時間
    private IEnumerator WaitShowWildReleaseNoob()
    {
        // Waits 0.25 s after the car arrives, then places the tutorial hand according to the
        // current aspect-ratio setting. Any setting not listed uses (-440, -480).
        yield return new WaitForSeconds(0.25f);
        //顯示Tips

            if (DpiSystem.NowDPI == DPI.DPI_4_3)
            {
                NoobSystem.Instance.SetTipsHandPos(new Vector2(-500f, -750f));
            }
            else if (DpiSystem.NowDPI == DPI.DPI_16_10)
            {
                NoobSystem.Instance.SetTipsHandPos(new Vector2(-440f, -550f));
            }
            else if (DpiSystem.NowDPI == DPI.DPI_18_9)
            {
                NoobSystem.Instance.SetTipsHandPos(new Vector2(-600f, -480f));
            }
            else
            {
                NoobSystem.Instance.SetTipsHandPos(new Vector2(-440f, -480f));
            }

        // InactiveBlock is called after the hand has been placed, the counterpart of the
        // ActiveBlock call in ShowCar.
        NoobSystem.Instance.InactiveBlock();
    }

    private void AddCountUIEvent(bool show)
    {
        // A single flag drives all five objects, so the show and close buttons are never visible
        // together and the place and animal-state groups always swap with the count group.
        GameObjectButtonShowAddCount.SetActive(!show);
        GameObjectButtonCloseAddCount.SetActive(show);
        ZooPlaceGroup.SetActive(!show);
        AnimalStateGroup.SetActive(!show);
        AnimalCountGroup.SetActive(show);
    }

    /// <summary>
    /// 玩家開啟一個功能時，禮物箱中會增加
    /// </summary>
    private void AddBox()
    {
        // Random.Range with int bounds never returns the upper bound, so number is 0 to 99. The 40
        // values 0 to 39 give a 40% chance of one extra box each time a wild release, monkey event
        // or bullhorn event starts.
        int number = UnityEngine.Random.Range(0, 100);
        if (number >= 0 && number < 40)
        {
            Singleton<PlayerDataSystem>.Instance.Box++;
        }
    }
}
