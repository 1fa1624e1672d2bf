/*
 * Runs the quest panel. It has three quest slots backed by QuestObject1–3 in the player data, a
 * ten-step count of finished quests that enables a big-gift button, and a countdown for the
 * rainbow period that the button starts. Game events come in through the public Add… methods and
 * all go into AddProgress, which advances at most one matching slot and lights the tip when a
 * quest fills. CheckHaveNewQuest decides whether the quest button pulses, after a 0.1 s delay.
 * OpenPage refreshes the slots and clears IsNew flags, and ClosePage restores the hidden anchors
 * and checks the tip again. RunRainbowTime updates the countdown every frame for as long as the
 * object lives.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 任務頁面
/// </summary>
public class QuestPage : UIPage<QuestPage>
{
    /// <summary>
    /// 按鈕- 領取獎品
    /// </summary>
    [SerializeField]
    private Button ButtonGetBigGift;
    /// <summary>
    /// 彩虹剩餘時間
    /// </summary>
    [SerializeField]
    private Text TextTime;
    /// <summary>
    /// 提示物件
    /// </summary>
    [SerializeField]
    private Image ImageHaveFinishTips;
    /// <summary>
    /// 動畫 任務背景
    /// </summary>
    [SerializeField]
    private Animator AnimatorButtonQuest;

    /// <summary>
    /// 跳轉專用錨點- 商店
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonShop;
    /// <summary>
    /// 設定錨點
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonOption;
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
    /// Shown only while the rainbow finish time is still ahead; RunRainbowTime switches it on and
    /// off every frame.
    /// </summary>
    [SerializeField]
    private GameObject GameObjectTips;
    /// <summary>
    /// 任務元素
    /// </summary>
    [SerializeField]
    private QuestElement[] QuestElements = new QuestElement[3];
    /// <summary>
    /// 完成數量圖示
    /// </summary>
    [SerializeField]
    private Image[] ImagesFinish = new Image[10];
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        // Set in Awake so the shared instance is in place before any Start runs, because other
        // pages call into it through UIPage<QuestPage>.Instance.
        Instance = this;

        // Parks the page 3000 units above its anchor so it starts out of view.
        RectTransformPage.anchoredPosition = Vector2.up * 3000f;
    }
    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        AddOnClick(GameObjectButtonClose, DoClose);
        AddOnClick(ButtonGetBigGift.gameObject, ClickStartRainbow);

        // Draws the saved finished-quest count at load, so the ten icons and the gift button match
        // the data before the page is ever opened.
        ShowFinishQuestProgress();

        // Sets the first pulse or idle state of the quest button from the saved quest data.
        CheckHaveNewQuest();

        // The coroutine belongs to this component, so the countdown stops if the object is
        // disabled or destroyed.
        StartCoroutine(RunRainbowTime());
    }
    /// <summary>
    /// 檢查任務
    /// </summary>
    public void CheckHaveNewQuest()
    {
        // A slot whose Now has reached the table Count for its ID is finished and waiting to be
        // claimed; the checks go in slot order and stop at the first hit.
        if (Singleton<PlayerDataSystem>.Instance.QuestObject1.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject1.ID))
        {
            StartCoroutine(WaitShow());
            return;
        }
        if (Singleton<PlayerDataSystem>.Instance.QuestObject2.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject2.ID))
        {
            StartCoroutine(WaitShow());
            return;
        }
        if (Singleton<PlayerDataSystem>.Instance.QuestObject3.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject3.ID))
        {
            StartCoroutine(WaitShow());
            return;
        }

        // A quest that is still flagged IsNew counts only once its NextQuestTime has arrived; a
        // replacement still in its waiting time does not light the tip.
        if (Singleton<PlayerDataSystem>.Instance.QuestObject1.IsNew && System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject1.NextQuestTime) >= 0)
        {
            StartCoroutine(WaitShow());
            return;
        }
        if (Singleton<PlayerDataSystem>.Instance.QuestObject2.IsNew && System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject2.NextQuestTime) >= 0)
        {
            StartCoroutine(WaitShow());
            return;
        }
        if (Singleton<PlayerDataSystem>.Instance.QuestObject3.IsNew && System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject3.NextQuestTime) >= 0)
        {
            StartCoroutine(WaitShow());
            return;
        }

        // No slot is finished or newly available, so the tip goes out.
        StartCoroutine(WaitHide());
    }
    /// <summary>
    /// 顯示任務提示
    /// </summary>
    private IEnumerator WaitShow()
    {
        // WaitShow and WaitHide use the same delay, so when both are pending the one started last
        // applies last; for example, a hide from Start is overridden by a later show from
        // ClosePage.
        yield return new WaitForSeconds(0.1f);

        ShowTips();
    }
    /// <summary>
    /// 隱藏任務提示
    /// </summary>
    private IEnumerator WaitHide()
    {
        yield return new WaitForSeconds(0.1f);

        HideTips();
    }
    /// <summary>
    /// 按鈕 - 提示顯示
    /// </summary>
    public void ShowTips()
    {
        // The state names "Heartbeat" and "Idle" must exist on the quest button's Animator
        // controller.
        AnimatorButtonQuest.Play("Heartbeat");
        ImageHaveFinishTips.color = Color.white;
    }
    /// <summary>
    /// 按鈕 - 提示隱藏
    /// </summary>
    public void HideTips()
    {
        AnimatorButtonQuest.Play("Idle");
        ImageHaveFinishTips.color = Color.clear;
    }
    /// <summary>
    /// 跑彩虹時間
    /// </summary>
    private IEnumerator RunRainbowTime()
    {
        // Seconds left are taken from the tick difference and cut to a whole number by the int
        // cast, so 90.7 s remaining shows as 90; an exact match of times still takes this branch
        // and shows 0.
        int seconds = 0;
        while (true)
        {
            if (System.DateTime.Compare(Singleton<PlayerDataSystem>.Instance.RanbowFinishTime, UnbiasedTime.Instance.Now()) >= 0)
            {
                seconds = (int)new System.TimeSpan(Singleton<PlayerDataSystem>.Instance.RanbowFinishTime.Ticks - UnbiasedTime.Instance.Now().Ticks).TotalSeconds;
                TextTime.text = GameStringSystem.TimeString(seconds);

                // Checking activeSelf first avoids calling SetActive on every frame while the
                // state is unchanged.
                if (GameObjectTips.activeSelf == false)
                {
                    GameObjectTips.SetActive(true);
                }
            }
            else
            {
                TextTime.text = string.Empty;

                if (GameObjectTips.activeSelf)
                {
                    GameObjectTips.SetActive(false);
                }
            }

            // Yields one frame, so the countdown text refreshes once per frame.
            yield return null;
        }
    }
    /// <summary>
    /// 設定任務為非新
    /// </summary>
    private void SetNotNew()
    {
        // Clears IsNew only on quests whose waiting time is over; a quest still waiting keeps its
        // flag and can light the tip once it unlocks.
        if (System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject1.NextQuestTime) >= 0)
        {
            Singleton<PlayerDataSystem>.Instance.QuestObject1.IsNew = false;
        }
        if (System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject2.NextQuestTime) >= 0)
        {
            Singleton<PlayerDataSystem>.Instance.QuestObject2.IsNew = false;
        }
        if (System.DateTime.Compare(UnbiasedTime.Instance.Now(), Singleton<PlayerDataSystem>.Instance.QuestObject3.NextQuestTime) >= 0)
        {
            Singleton<PlayerDataSystem>.Instance.QuestObject3.IsNew = false;
        }
    }
    /// <summary>
    /// 開啟頁面
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();
        SingletonMono<GameUIButton>.Instance.ShowButtonOption();
        // Loads the three slots first, then clears IsNew on quests that are already available, so
        // the check at close no longer treats them as new.
        SetQuestData();
        SetNotNew();

        // The shop, quest and daily anchors are hidden while the page is open and shown again in
        // ClosePage.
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

        // Quests may have been claimed or replaced while the page was open, so the tip state is
        // worked out again on close, and the daily page rechecks its own state as well.
        CheckHaveNewQuest();
        UIPage<DailyPage>.Instance.CheckCanGet();

        base.ClosePage();
    }
    /// <summary>
    /// 開始彩虹時間
    /// </summary>
    private void ClickStartRainbow(GameObject gameObjectClick)
    {
        // At least ten finished quests are needed. ShowFinishQuestProgress also disables the
        // button below ten, and this return guards the same rule.
        if (Singleton<PlayerDataSystem>.Instance.QuestFinishTimes < 10)
            return;

        // Overwrites any time left instead of adding to it: with 3 hours remaining, the new end is
        // 12 hours from now, not 15.
        Singleton<PlayerDataSystem>.Instance.RanbowFinishTime = UnbiasedTime.Instance.Now().AddHours(12);
        CleanFinishQuestProgress();
    }
    /// <summary>
    /// 設定資料
    /// </summary>
    private void SetQuestData()
    {
        // Each element gets its quest object together with that quest's current Now.
        QuestElements[0].SetData(Singleton<PlayerDataSystem>.Instance.QuestObject1, Singleton<PlayerDataSystem>.Instance.QuestObject1.Now);
        QuestElements[1].SetData(Singleton<PlayerDataSystem>.Instance.QuestObject2, Singleton<PlayerDataSystem>.Instance.QuestObject2.Now);
        QuestElements[2].SetData(Singleton<PlayerDataSystem>.Instance.QuestObject3, Singleton<PlayerDataSystem>.Instance.QuestObject3.Now);

        for (int i = 0; i < QuestElements.Length; i++)
        {
            QuestElements[i].ReShowElement();
        }
    }
    /// <summary>
    /// 更換成新任務
    /// </summary>
    public void SetNewQuest(int index)
    {
        // The index is 1-based. Any value other than 1, 2 or 3 replaces no quest, but the slots
        // are still refreshed.
        switch (index)
        {
            case 1:
                Singleton<PlayerDataSystem>.Instance.QuestObject1.SetNextQuest();
                break;
            case 2:
                Singleton<PlayerDataSystem>.Instance.QuestObject2.SetNextQuest();
                break;
            case 3:
                Singleton<PlayerDataSystem>.Instance.QuestObject3.SetNextQuest();
                break;
        }


        SetQuestData();
    }
    /// <summary>
    /// 增加完成任務
    /// </summary>
    public void AddFinishQuest()
    {
        // The count has no cap here; any value of ten or more lights all ten icons and enables the
        // gift button.
        Singleton<PlayerDataSystem>.Instance.QuestFinishTimes++;

        ShowFinishQuestProgress();
    }
    /// <summary>
    /// 顯示完成任務進度
    /// </summary>
    private void ShowFinishQuestProgress()
    {
        // Below ten, the first QuestFinishTimes icons are lit (4 lights icons 0–3). The others are
        // not reset here; CleanFinishQuestProgress clears them when a new round begins.
        if (Singleton<PlayerDataSystem>.Instance.QuestFinishTimes < 10)
        {
            for (int i = 0; i < Singleton<PlayerDataSystem>.Instance.QuestFinishTimes; i++)
            {
                ImagesFinish[i].color = Color.yellow;
            }

            ButtonGetBigGift.interactable = false;
        }
        else if (Singleton<PlayerDataSystem>.Instance.QuestFinishTimes >= 10)
        {
            for (int i = 0; i < ImagesFinish.Length; i++)
            {
                ImagesFinish[i].color = Color.yellow;
            }

            ButtonGetBigGift.interactable = true;
        }
    }
    /// <summary>
    /// 清除任務進度
    /// </summary>
    private void CleanFinishQuestProgress()
    {
        // Resets the saved count and blanks every icon, so the next round starts from icon 0.
        Singleton<PlayerDataSystem>.Instance.QuestFinishTimes = 0;

        for (int i = 0; i < ImagesFinish.Length; i++)
        {
            ImagesFinish[i].color = Color.clear;
        }

        ButtonGetBigGift.interactable = false;
    }
    /// <summary>
    /// 增加野放物件
    /// </summary>
    public void AddWildRelease()
    {
        AddProgress((byte)QuestType.WildRelease);
    }
    /// <summary>
    /// 增加解鎖區域
    /// </summary>
    public void AddUnlockPlace()
    {
        AddProgress((byte)QuestType.UnlockPlace);
    }
    /// <summary>
    /// 增加動物數量
    /// </summary>
    public void AddAnimalCount(int id)
    {
        // The id only decides whether the event counts at all; AddProgress then chooses the slot
        // by quest type alone.
        if (Singleton<PlayerDataSystem>.Instance.QuestObject1.AnimalID != id && Singleton<PlayerDataSystem>.Instance.QuestObject2.AnimalID != id && Singleton<PlayerDataSystem>.Instance.QuestObject3.AnimalID != id)
            return;

        AddProgress((byte)QuestType.AnimalCount);
    }
    /// <summary>
    /// 增加樹木數量
    /// </summary>
    public void AddTreeCount()
    {
        AddProgress((byte)QuestType.TreeCount);
    }
    /// <summary>
    /// 增加樹葉數量
    /// </summary>
    public void AddLeafCount()
    {
        AddProgress((byte)QuestType.LeafCount);
    }
    /// <summary>
    /// 增加Bullhorn
    /// </summary>
    public void AddBullhorn()
    {
        AddProgress((byte)QuestType.Bullhorn);
    }
    /// <summary>
    /// 增加Monkey
    /// </summary>
    public void AddMonkey()
    {
        AddProgress((byte)QuestType.Monkey);
    }
    /// <summary>
    /// 增加Magazine
    /// </summary>
    public void AddMagazine()
    {
        AddProgress((byte)QuestType.Magazine);
    }
    /// <summary>
    /// 增加進度
    /// </summary>
    private void AddProgress(byte type)
    {
        // Progress is ignored until the tutorial has reached the QuestComplete step.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.QuestComplete)
            return;

        // The else-if chain advances at most one slot per event, the first in order 1, 2, 3 whose
        // type matches and whose NextQuestTime is strictly earlier than now.
        if (SingletonTable<QuestTable, QuestData>.Instance.Type(Singleton<PlayerDataSystem>.Instance.QuestObject1.ID) == type
            && System.DateTime.Compare(Singleton<PlayerDataSystem>.Instance.QuestObject1.NextQuestTime, UnbiasedTime.Instance.Now()) < 0)
        {
            // The element is told about the progress even when the quest is already full, while
            // the saved Now is capped below: with Count 5 and Now 5, Now stays 5.
            QuestElements[0].AddProgress();

            if (Singleton<PlayerDataSystem>.Instance.QuestObject1.Now < SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject1.ID))
                Singleton<PlayerDataSystem>.Instance.QuestObject1.Now++;

            // Lights the tip at once with no delay, once the saved Now reaches the Count for the
            // quest.
            if (Singleton<PlayerDataSystem>.Instance.QuestObject1.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject1.ID))
            {
                ShowTips();
            }
        }
        else if (SingletonTable<QuestTable, QuestData>.Instance.Type(Singleton<PlayerDataSystem>.Instance.QuestObject2.ID) == type
            && System.DateTime.Compare(Singleton<PlayerDataSystem>.Instance.QuestObject2.NextQuestTime, UnbiasedTime.Instance.Now()) < 0)
        {
            QuestElements[1].AddProgress();

            if (Singleton<PlayerDataSystem>.Instance.QuestObject2.Now < SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject2.ID))
                Singleton<PlayerDataSystem>.Instance.QuestObject2.Now++;

            if (Singleton<PlayerDataSystem>.Instance.QuestObject2.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject2.ID))
            {
                ShowTips();
            }
        }
        else if (SingletonTable<QuestTable, QuestData>.Instance.Type(Singleton<PlayerDataSystem>.Instance.QuestObject3.ID) == type
            && System.DateTime.Compare(Singleton<PlayerDataSystem>.Instance.QuestObject3.NextQuestTime, UnbiasedTime.Instance.Now()) < 0)
        {
            QuestElements[2].AddProgress();

            if (Singleton<PlayerDataSystem>.Instance.QuestObject3.Now < SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject3.ID))
                Singleton<PlayerDataSystem>.Instance.QuestObject3.Now++;

            if (Singleton<PlayerDataSystem>.Instance.QuestObject3.Now >= SingletonTable<QuestTable, QuestData>.Instance.Count(Singleton<PlayerDataSystem>.Instance.QuestObject3.ID))
            {
                ShowTips();
            }
        }
    }
}
