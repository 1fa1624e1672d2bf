using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 設定頁面
/// </summary>
public class OptionPage : UIPage<OptionPage>
{
    /// <summary>
    /// 按鈕- 音樂開關
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonBGM;
    /// <summary>
    /// 按鈕- 音效開關
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonSound;
    /// <summary>
    /// 音樂狀態
    /// </summary>
    [SerializeField]
    private Text TextBGM;
    /// <summary>
    /// 音效狀態
    /// </summary>
    [SerializeField]
    private Text TextSound;

    /// <summary>
    /// 跳轉專用錨點- 商店
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonShop;
    /// <summary>
    /// 任務錨點
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonQuest;
    /// <summary>
    /// 每日獎勵錨點
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonDaily;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        Instance = this;

        // Moves the page 3000 units up, off screen, until it is opened.
        RectTransformPage.anchoredPosition = Vector2.up * 3000f;
    }
    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        AddOnClick(GameObjectButtonClose, DoClose);
        AddOnClick(GameObjectButtonBGM, ClickBGM);
        AddOnClick(GameObjectButtonSound, ClickSound);

        ShowMuteState();
    }
    /// <summary>
    /// 顯示靜音狀態
    /// </summary>
    private void ShowMuteState()
    {
        // The flags are kept in PlayerPrefs, so they hold across restarts.
        TextBGM.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(PlayerPrefsManager.IsMuteBGM ? 2300005 : 2300004);
        TextSound.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(PlayerPrefsManager.IsMuteSound ? 2300007 : 2300006);
    }
    /// <summary>
    /// 切換音樂靜音
    /// </summary>
    private void ClickBGM(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
        SingletonMono<MusicManager>.Instance.SetBGMMute(!PlayerPrefsManager.IsMuteBGM);

        ShowMuteState();
    }
    /// <summary>
    /// 切換音效靜音
    /// </summary>
    private void ClickSound(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.SetSoundMute(!PlayerPrefsManager.IsMuteSound);
        // Played after the switch, so unmuting is heard and muting is silent.
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        ShowMuteState();
    }
    /// <summary>
    /// 開啟頁面
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();

        ShowMuteState();

        GameObjectButtonShop.SetActive(false);
        GameObjectButtonQuest.SetActive(false);
        GameObjectButtonDaily.SetActive(false);

        base.OpenPage();
    }
    /// <summary>
    /// 關閉頁面
    /// </summary>
    public override void ClosePage()
    {
        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();
        SingletonMono<GameUIButton>.Instance.ShowLevelGroup();
        SingletonMono<GameUIButton>.Instance.HideButtonOption();

        GameObjectButtonShop.SetActive(true);
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.QuestComplete)
        {
            GameObjectButtonQuest.SetActive(true);
            GameObjectButtonDaily.SetActive(true);
        }

        // The page the options were opened from (GameUIButton.ShowOptionPage) is read and cleared
        // first, so it is opened again only once.
        string lastPageName = PlayerPrefsManager.LastPageName;
        PlayerPrefsManager.LastPageName = string.Empty;

        base.ClosePage();

        OpenLastPage(lastPageName);
    }
    /// <summary>
    /// 回到開啟設定前的頁面
    /// </summary>
    private void OpenLastPage(string lastPageName)
    {
        switch (lastPageName)
        {
            case "Shop":
                UIPage<ShopPage>.Instance.OpenPage();
                break;
            case "Quest":
                UIPage<QuestPage>.Instance.OpenPage();
                break;
            case "Album":
                UIPage<AlbumPage>.Instance.OpenPage();
                break;
            case "Daily":
                UIPage<DailyPage>.Instance.OpenPage();
                break;
        }
    }
}
