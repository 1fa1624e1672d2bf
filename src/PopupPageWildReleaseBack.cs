using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup after a wild release, showing the seeds it gave (PlayerPrefsManager.SeedBack); OK closes
/// it.
/// </summary>
public class PopupPageWildReleaseBack : SingletonMono<PopupPageWildReleaseBack>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Text TextSeed = null;
    [SerializeField]
    private GameObject GameObjectButtonOK = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        AddClick(GameObjectButtonOK, ClickOK);

        // GameMainSystem opens this page in its Awake when the scene comes back from a release,
        // before this Start; then the page stays where it is going.
        if (!IsOpen)
        {
            RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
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
    public void OpenPage()
    {
        TextSeed.text = GameStringSystem.BigNumberString(PlayerPrefsManager.SeedBack);

        GameObjectButtonShop.SetActive(false);
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();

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
    /// 按下確定鍵
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickOK(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        ClosePage();
    }

    /// <summary>
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        ClickOK(null);
    }

    /// <summary>
    /// 動畫關閉
    /// </summary>
    private void ClosePage()
    {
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
}
