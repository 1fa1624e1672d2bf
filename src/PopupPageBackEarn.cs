/*
 * Shows the money saved up while the player was away and lets the player collect it, optionally
 * doubled by watching a rewarded ad. OpenPage reads the total from ZooGroup, shows the plain Yes
 * button and starts CheckAds, which swaps in the ad version once an ad is ready and 4 hours have
 * passed since CloseTime. ClickYes either closes the page or plays the ad. The ad listener, or a
 * direct call in the editor, runs DoubleEarn, which doubles the saved earnings, may grant a box
 * and sets IsDouble so that the next Yes only closes.
 */
using DG.Tweening;
using Heyzap;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageBackEarn : SingletonMono<PopupPageBackEarn>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Text TextContentEarn = null;
    [SerializeField]
    private GameObject GameObjectButtonNo = null;
    [SerializeField]
    private GameObject GameObjectButtonYes = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;
    [SerializeField]
    private Button ButtonYes = null;
    [SerializeField]
    private Image ImageButtonYes = null;
    [SerializeField]
    private Sprite[] SpritesButtonState = null;
    [SerializeField]
    private Text TextButtonYes = null;
    [SerializeField]
    private GameObject GameObjectAdsIcon = null;
    [SerializeField]
    private Animator AnimatorTextButtonYes = null;
    [SerializeField]
    private Animator AnimatorTextBackEarn = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Set by DoubleEarn and cleared by OpenPage; while true, ClickYes closes the page instead of
    /// offering the ad again.
    /// </summary>
    bool IsDouble = false;

    /// <summary>
    /// Kept as a field and assigned whole to ButtonYes.spriteState after each change, because
    /// SpriteState is a struct and its pressedSprite can't be set through the button's property.
    /// </summary>
    SpriteState SpriteStateButtonYes = new SpriteState();
    /// <summary>
    /// Total read from ZooGroup at open; DoubleEarn shows twice this value but leaves the field
    /// itself unchanged.
    /// </summary>
    BigNumber.StdBigNumber BackEarnMoney = 0;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        AddClick(GameObjectButtonNo, ClickNo);
        AddClick(GameObjectButtonYes, ClickYes);

        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
    }

    /// <summary>
    /// 加入 click 事件
    /// </summary>
    /// <param name="gameObjectButton"></param>
    /// <param name="voidDelegate"></param>
    private void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
    {
        EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
    }

    /// <summary>
    /// 開啟此頁面
    /// </summary>
    public void OpenPage()
    {
        BackEarnMoney = SingletonMono<ZooGroup>.Instance.AllSaveEarnTotal();
        IsDouble = false;

        // With nothing earned the page is not shown, IsOpen keeps its value and CheckAds is not
        // started.
        if (BackEarnMoney == 0)
        {
            return;
        }

        // Resets the Yes button to the plain version, since an earlier opening may have left it in
        // the ad or doubled state.
        NoDouble();

        TextContentEarn.text = GameStringSystem.BigNumberString(BackEarnMoney);

        GameObjectButtonShop.SetActive(false);
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(true);
        }

        AnimatorTextBackEarn.Play("Idle");
        RunOpenPage();
        IsOpen = true;
        StartCoroutine(CheckAds());
    }

    /// <summary>
    /// 偵測廣告，準備播送廣告
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckAds()
    {
        // Polls once per frame until an ad is available and stops quietly if the page was closed
        // first, so HaveDouble never changes a hidden page. The ad version is offered only where
        // ClickYes plays the ad: 4 hours or more since CloseTime.
        while (!SingletonMono<AdsSystem>.Instance.IsAvailable())
        {
            if (!IsOpen)
            {
                yield break;
            }
            yield return null;
        }

        // For example, a CloseTime 5 hours before now gives TotalHours 5.0 and the ad button
        // appears; at 3.5 hours the plain button stays, as this test runs once per opening.
        if ((new TimeSpan(UnbiasedTime.Instance.Now().Ticks - Singleton<PlayerDataSystem>.Instance.CloseTime.Ticks)).TotalHours >= 4)
        {
            HaveDouble();
        }
    }

    /// <summary>
    /// 沒有影片加倍時的 UI
    /// </summary>
    private void NoDouble()
    {
        TextButtonYes.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(1000014);
        // SpritesButtonState holds the plain normal and pressed sprites at 0 and 1 and the ad
        // version at 2 and 3, so it needs at least four entries.
        ImageButtonYes.sprite = SpritesButtonState[0];
        SpriteStateButtonYes.pressedSprite = SpritesButtonState[1];
        ButtonYes.spriteState = SpriteStateButtonYes;
        GameObjectAdsIcon.SetActive(false);
        AnimatorTextButtonYes.Play("Idle");
    }

    /// <summary>
    /// 可加倍時的 UI
    /// </summary>
    private void HaveDouble()
    {
        TextButtonYes.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(1000013);
        ImageButtonYes.sprite = SpritesButtonState[2];
        SpriteStateButtonYes.pressedSprite = SpritesButtonState[3];
        ButtonYes.spriteState = SpriteStateButtonYes;
        GameObjectAdsIcon.SetActive(true);
        AnimatorTextButtonYes.Play("Scale");
    }

    /// <summary>
    /// 動畫開啟
    /// </summary>
    private void RunOpenPage()
    {
        ImageFade.gameObject.SetActive(true);
        ImageFade.DOFade(0.8f, 0.25f);
        RectTransformThisPage.DOAnchorPos(Vector2.zero, 0.25f);
    }

    /// <summary>
    /// 按下不加倍
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickNo(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        ClosePage();
    }

    /// <summary>
    /// 按下加倍
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickYes(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        // Within 4 hours of CloseTime, or once IsDouble is set, Yes simply closes; otherwise it
        // doubles, directly in the editor and through the ad on a device.
        if ((new TimeSpan(UnbiasedTime.Instance.Now().Ticks - Singleton<PlayerDataSystem>.Instance.CloseTime.Ticks)).TotalHours >= 4 && !IsDouble)
        {
            if (Application.isEditor)
            {
                DoubleEarn();
            }
            else
            {
                // The page stays open while the ad plays; the listener decides the outcome.
                SingletonMono<AdsSystem>.Instance.ShowAds(BackEarnAdDisplayListener());
            }
        }
        else
        {
            ClosePage();
        }
    }

    /// <summary>
    /// 動畫關閉
    /// </summary>
    private void ClosePage()
    {
        // Clearing the fade color lets the next DOFade start from zero alpha.
        ImageFade.gameObject.SetActive(false);
        ImageFade.color = Color.clear;
        RectTransformThisPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);

        GameObjectButtonShop.SetActive(true);
        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(false);
        }

        IsOpen = false;
    }

    /// <summary>
    /// 影片廣告顯示監聽
    /// </summary>
    /// <returns></returns>
    private HZIncentivizedAd.AdDisplayListener BackEarnAdDisplayListener()
    {
        return (adState, adTag) =>
        {
            Debug.Log("AdDisplayListener " + adState + " " + adTag);

            // Either failure state opens the common warning popup on top of this page; this page
            // stays open with IsDouble still false, so Yes can start the ad again.
            if (adState.Equals("failed") || adState.Equals("fetch_failed"))
            {
                SingletonMono<PopupPageCommon>.Instance.OpenPage
                    (
                    SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000011),
                    SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000012),
                    PopupPageCommonIconName.Warning,
                    "OK"
                    );
            }

            // Only a finished ad doubles the reward; every other state is just logged.
            if (adState.Equals("audio_finished"))
            {
                DoubleEarn();
            }
        };
    }

    /// <summary>
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        // Acts like pressing No.
        ClickNo(null);
    }

    /// <summary>
    /// 獎勵翻倍後設定
    /// </summary>
    private void DoubleEarn()
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleFind);

        // Doubles the saved earnings in ZooGroup; the label shows BackEarnMoney * 2, so 150 saved
        // displays as 300.
        SingletonMono<ZooGroup>.Instance.AnimalSaveEarnMoreTimes(2);
        TextContentEarn.text = GameStringSystem.BigNumberString(BackEarnMoney * 2);

        // The button returns to the plain sprites with its own label and no ad icon, and IsDouble
        // makes the next press close the page.
        TextButtonYes.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(1000011);
        ImageButtonYes.sprite = SpritesButtonState[0];
        SpriteStateButtonYes.pressedSprite = SpritesButtonState[1];
        ButtonYes.spriteState = SpriteStateButtonYes;
        GameObjectAdsIcon.SetActive(false);

        IsDouble = true;

        AnimatorTextButtonYes.Play("Idle");
        AnimatorTextBackEarn.Play("Scale");

        AddBox();
    }

    /// <summary>
    /// 有機率獲得一個寶箱
    /// </summary>
    private void AddBox()
    {
        // Range with int bounds excludes 100, so roll is 0 to 99 and the 40 values from 0 to 39
        // add a box, a 40% chance per doubling.
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll >= 0 && roll < 40)
        {
            Singleton<PlayerDataSystem>.Instance.Box++;
        }
    }
}
