/*
 * Shows the DoubleSpeedEarn amount from PlayerPrefsManager in a one-button popup and runs an
 * optional callback when OK is pressed. OpenPage formats the amount and slides the page in, hiding
 * the shop button and the left group only when UIPageManager reports no open page. ClickOK calls
 * the callback first and then ClosePage, which restores those under the same test.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageMonkeyAfter : SingletonMono<PopupPageMonkeyAfter>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Text TextContent = null;
    [SerializeField]
    private GameObject GameObjectButtonOK = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Set on every OpenPage, null when omitted, and kept after the click until the next OpenPage.
    /// </summary>
    PopupPageMonkeyAfterClick PopupPageMonkeyAfterClickEvent;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        AddClick(GameObjectButtonOK, ClickOK);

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
    /// <param name="popupPageMonkeyAfterClick"></param>
    public void OpenPage(PopupPageMonkeyAfterClick popupPageMonkeyAfterClick = null)
    {
        PopupPageMonkeyAfterClickEvent = popupPageMonkeyAfterClick;

        // The amount is read once at open, so later changes to DoubleSpeedEarn don't update the
        // text while the page is shown.
        TextContent.text = GameStringSystem.BigNumberString(PlayerPrefsManager.DoubleSpeedEarn);

        // When another page is open, the shop button and left group stay as that page set them.
        if (!SingletonMono<UIPageManager>.Instance.HavePageOpen())
        {
            GameObjectButtonShop.SetActive(false);
            SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(true);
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
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        ClickOK(null);
    }

    /// <summary>
    /// 按下確定鍵
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickOK(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        // The callback runs before ClosePage, the reverse of the order in PopupPageCommon, so it
        // runs while IsOpen is still true.
        if (null != PopupPageMonkeyAfterClickEvent)
        {
            PopupPageMonkeyAfterClickEvent();
        }

        ClosePage();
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

        if (!SingletonMono<UIPageManager>.Instance.HavePageOpen())
        {
            GameObjectButtonShop.SetActive(true);
            SingletonMono<GameUIButton>.Instance.ShowLeftGroup();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(false);
        }

        IsOpen = false;
    }
}
