using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 每日獎勵頁面
/// </summary>
public class DailyPage : UIPage<DailyPage>
{
    /// <summary>
    /// 每日獎勵的鑽石數，依 OpenDays 第 1 到 14 天
    /// </summary>
    private static readonly int[] DaimondDays = new int[14] { 5, 5, 10, 10, 15, 15, 30, 10, 10, 15, 15, 20, 20, 50 };

    /// <summary>
    /// 按鈕- 領取今日獎勵
    /// </summary>
    [SerializeField]
    private Button ButtonGet;
    /// <summary>
    /// 領取按鈕文字
    /// </summary>
    [SerializeField]
    private Text TextButtonGet;
    /// <summary>
    /// 第幾天
    /// </summary>
    [SerializeField]
    private Text TextDay;
    /// <summary>
    /// 當天的鑽石數
    /// </summary>
    [SerializeField]
    private Text TextDaimond;
    /// <summary>
    /// 提示物件
    /// </summary>
    [SerializeField]
    private Image ImageCanGetTips;
    /// <summary>
    /// 動畫 每日獎勵按鈕
    /// </summary>
    [SerializeField]
    private Animator AnimatorButtonDaily;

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
        AddOnClick(ButtonGet.gameObject, ClickGet);

        // GameMainSystem opens today's award again in its Start; the tip is set a frame later so
        // it sees that.
        StartCoroutine(LateCheckCanGet());
    }
    /// <summary>
    /// 回到遊戲時重新檢查
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // Returning may pass a noon, which GameMainSystem turns into a new award.
        if (!pause)
        {
            StartCoroutine(LateCheckCanGet());
        }
    }
    /// <summary>
    /// 延遲一格檢查
    /// </summary>
    private IEnumerator LateCheckCanGet()
    {
        yield return null;

        CheckCanGet();
    }
    /// <summary>
    /// 檢查今日獎勵是否可領，提示每日獎勵按鈕
    /// </summary>
    public void CheckCanGet()
    {
        if (Singleton<PlayerDataSystem>.Instance.IsTodayGet)
        {
            AnimatorButtonDaily.Play("Idle");
            ImageCanGetTips.color = Color.clear;
        }
        else
        {
            AnimatorButtonDaily.Play("Heartbeat");
            ImageCanGetTips.color = Color.white;
        }
    }
    /// <summary>
    /// 今日的鑽石數
    /// </summary>
    private int TodayDaimond()
    {
        return DaimondDays[Singleton<PlayerDataSystem>.Instance.OpenDays - 1];
    }
    /// <summary>
    /// 顯示今日獎勵
    /// </summary>
    private void ShowDaily()
    {
        // After the award is taken OpenDays already points at tomorrow, so that day is shown.
        TextDay.text = string.Format(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2300001), Singleton<PlayerDataSystem>.Instance.OpenDays);
        TextDaimond.text = "x" + TodayDaimond().ToString();

        if (Singleton<PlayerDataSystem>.Instance.IsTodayGet)
        {
            TextButtonGet.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2300003);
            ButtonGet.interactable = false;
        }
        else
        {
            TextButtonGet.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2300002);
            ButtonGet.interactable = true;
        }
    }
    /// <summary>
    /// 領取今日獎勵
    /// </summary>
    private void ClickGet(GameObject gameObjectClick)
    {
        // One award a day: a second take before the daily reset gives nothing.
        if (Singleton<PlayerDataSystem>.Instance.IsTodayGet)
            return;

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        SingletonMono<GameMainSystem>.Instance.Daimond += TodayDaimond();
        Singleton<PlayerDataSystem>.Instance.IsTodayGet = true;
        // The property wraps day 14 back to day 1.
        Singleton<PlayerDataSystem>.Instance.OpenDays++;

        SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();

        ShowDaily();
        CheckCanGet();
    }
    /// <summary>
    /// 開啟頁面
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();
        SingletonMono<GameUIButton>.Instance.ShowButtonOption();

        ShowDaily();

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
        GameObjectButtonQuest.SetActive(true);
        GameObjectButtonDaily.SetActive(true);

        CheckCanGet();
        UIPage<QuestPage>.Instance.CheckHaveNewQuest();

        base.ClosePage();
    }
}
