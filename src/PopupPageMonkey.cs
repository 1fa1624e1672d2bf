/*
 * Asks the player Yes or No and reports the answer to an optional callback from the caller.
 * OpenPage stores the callback, hides the shop button and the left group, may switch the
 * NoobSystem canvas and slides the page in. Either button invokes the callback with true or false,
 * and ClosePage then reverses those steps. Unlike PopupPageCommon, it hides and restores the shop
 * button and left group without checking for other open pages.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageMonkey : SingletonMono<PopupPageMonkey>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private GameObject GameObjectButtonNo = null;
    [SerializeField]
    private GameObject GameObjectButtonYes = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;
    [SerializeField]
    private Image ImagePlay = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Replaced on each OpenPage; null makes both buttons only close the page.
    /// </summary>
    PopupAfterClickMonkey PopupAfterClickMonkeyEvent;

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
    /// <param name="popupAfterClickMonkey"></param>
    public void OpenPage(PopupAfterClickMonkey popupAfterClickMonkey = null)
    {
        PopupAfterClickMonkeyEvent = popupAfterClickMonkey;

        GameObjectButtonShop.SetActive(false);
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(true);
        }

        // ImagePlay is hidden through a clear color up to and including NoobStep
        // Finish_First_DoubleSpeedEarn, and shown from the next step on.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep <= NoobStepName.Finish_First_DoubleSpeedEarn)
        {
            ImagePlay.color = Color.clear;
        }
        else
        {
            ImagePlay.color = Color.white;
        }

        RunOpenPage();
        IsOpen = true;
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

        // The callback runs before ClosePage, so it sees the page still open.
        if (null != PopupAfterClickMonkeyEvent)
        {
            PopupAfterClickMonkeyEvent(false);
        }

        // Only the No path notifies NoobSystem at Finish_Monkey, and it does so before ClosePage,
        // while IsOpen is still true.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey)
        {
            SingletonMono<NoobSystem>.Instance.CheckClosePage();
        }

        ClosePage();
    }

    /// <summary>
    /// 按下加倍
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickYes(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (null != PopupAfterClickMonkeyEvent)
        {
            PopupAfterClickMonkeyEvent(true);
        }

        ClosePage();
    }

    /// <summary>
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        // Same as pressing No, including the NoobSystem notice at Finish_Monkey.
        ClickNo(null);
    }

    /// <summary>
    /// 動畫關閉
    /// </summary>
    private void ClosePage()
    {
        ImageFade.gameObject.SetActive(false);
        // Clearing the fade color lets the next DOFade start from zero alpha.
        ImageFade.color = Color.clear;
        RectTransformThisPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(false);
        }

        GameObjectButtonShop.SetActive(true);
        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();

        IsOpen = false;
    }
}
