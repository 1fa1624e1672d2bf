/*
 * Shows a one-button message popup whose title, body, icon and button label the caller chooses,
 * and runs an optional callback on confirm. OpenPage fills the texts, picks the icon sprite and
 * slides the page in; ClickOK closes it and then calls the callback. The shop button and the left
 * group are hidden and restored only when UIPageManager reports no other page open, so this popup
 * can sit on top of another page without changing that page's UI.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageCommon : SingletonMono<PopupPageCommon>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Text TextTitle = null;
    [SerializeField]
    private Text TextContent = null;
    [SerializeField]
    private Image ImageIcon = null;
    [SerializeField]
    private Sprite[] SpriteIcon = null;
    [SerializeField]
    private GameObject GameObjectButtonOK = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;
    [SerializeField]
    private Text TextButtonWords = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Set on every OpenPage, null when omitted, and kept after the click until the next OpenPage.
    /// </summary>
    PopupAfterClickCommon PopupAfterClickCommonEvent;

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
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="icon"></param>
    /// <param name="buttonText"></param>
    /// <param name="popupAfterClickCommon"></param>
    public void OpenPage(string title, string content, PopupPageCommonIconName icon, string buttonText = "OK", PopupAfterClickCommon popupAfterClickCommon = null)
    {
        TextTitle.text = title;
        TextContent.text = content;
        PopupAfterClickCommonEvent = popupAfterClickCommon;
        // The icon enum value is used as an array index, so SpriteIcon needs an entry for every
        // PopupPageCommonIconName value passed in.
        ImageIcon.sprite = SpriteIcon[(int)icon];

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

        TextButtonWords.text = buttonText;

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

        // The page closes before the callback runs, so a callback may reopen this page with a
        // follow-up message.
        ClosePage();

        if (null != PopupAfterClickCommonEvent)
        {
            PopupAfterClickCommonEvent();
        }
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

        // Uses the same test as OpenPage, evaluated again at close time.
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
