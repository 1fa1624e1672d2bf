/*
 * Asks the player to choose Yes or No and reports the choice to an optional callback from the
 * caller. OpenPage stores the callback, hides the shop button and the left group, may switch the
 * NoobSystem canvas and slides the page in. Update copies an outside time text every frame and
 * picks the button and body texts by whether it is empty. Either button plays a sound and invokes
 * the callback with true or false, then ClosePage restores the hidden UI and may notify
 * NoobSystem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageBullhorn : SingletonMono<PopupPageBullhorn>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Text TextTime = null;
    [SerializeField]
    private GameObject GameObjectButtonNo = null;
    [SerializeField]
    private GameObject GameObjectButtonYes = null;
    [SerializeField]
    private Text TextBullhotnTime = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;
    [SerializeField]
    private Text TextButtonYes = null;
    [SerializeField]
    private Text TextButtonContent = null;
    [SerializeField]
    private Image ImagePlay = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Replaced on each OpenPage and never cleared; a null argument means the buttons only close
    /// the page.
    /// </summary>
    PopupAfterClickBullhorn PopupAfterClickBullhornEvent;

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
    /// Local變數持續同步
    /// </summary>
    private void Update()
    {
        // Runs every frame whether or not the page is open, copying TextBullhotnTime so this page
        // shows the same time text.
        TextTime.text = TextBullhotnTime.text;

        // An empty time text selects one pair of localized strings and any other text selects the
        // other, checked again each frame, so the labels switch as soon as the source text empties
        // or fills.
        if (string.IsNullOrEmpty(TextTime.text))
        {
            TextButtonYes.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(1000016);
            TextButtonContent.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000008);
        }
        else
        {
            TextButtonYes.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(1000019);
            TextButtonContent.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000047);
        }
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
    /// <param name="popupAfterClickBullhorn"></param>
    public void OpenPage(PopupAfterClickBullhorn popupAfterClickBullhorn = null)
    {
        PopupAfterClickBullhornEvent = popupAfterClickBullhorn;

        GameObjectButtonShop.SetActive(false);
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(true);
        }

        // ImagePlay is hidden through a clear color rather than deactivated, up to and including
        // NoobStep Finish_First_Feeding.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep <= NoobStepName.Finish_First_Feeding)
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
    /// 按下取消
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickNo(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        // The callback runs before ClosePage, so it sees IsOpen still true and the shop button
        // still hidden.
        if (null != PopupAfterClickBullhornEvent)
        {
            PopupAfterClickBullhornEvent(false);
        }

        ClosePage();
    }

    /// <summary>
    /// 按下播放
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickYes(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (null != PopupAfterClickBullhornEvent)
        {
            PopupAfterClickBullhornEvent(true);
        }

        ClosePage();
    }

    /// <summary>
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        // Acts like pressing No, passing false to the callback.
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

        GameObjectButtonShop.SetActive(true);
        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(false);
        }

        IsOpen = false;

        // Checked after IsOpen is cleared, so NoobSystem sees this page as closed.
        if (NoobStepName.Finish_Bullhorn == Singleton<PlayerDataSystem>.Instance.NoobStep)
        {
            SingletonMono<NoobSystem>.Instance.CheckClosePage();
        }
    }
}
