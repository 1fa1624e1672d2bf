using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 任務元素，任務頁面上的一個任務
/// </summary>
public class QuestElement : MonoBehaviour
{
    /// <summary>
    /// 任務內容
    /// </summary>
    [SerializeField]
    private Text TextQuest;
    /// <summary>
    /// 任務進度
    /// </summary>
    [SerializeField]
    private Text TextProgress;
    /// <summary>
    /// 任務獎勵鑽石數
    /// </summary>
    [SerializeField]
    private Text TextReward;
    /// <summary>
    /// 等待新任務的剩餘時間
    /// </summary>
    [SerializeField]
    private Text TextWaitTime;
    /// <summary>
    /// 新任務標記
    /// </summary>
    [SerializeField]
    private GameObject GameObjectNew;
    /// <summary>
    /// 等待新任務的群組
    /// </summary>
    [SerializeField]
    private GameObject GameObjectWait;
    /// <summary>
    /// 按鈕- 領取獎勵
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonGet;

    /// <summary>
    /// 顯示中的任務
    /// </summary>
    private QuestObject Quest;
    /// <summary>
    /// 顯示中的進度
    /// </summary>
    private int Now;
    /// <summary>
    /// 是否正在等待任務開始
    /// </summary>
    private bool IsWaiting;

    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        EventTriggerListener.Get(GameObjectButtonGet).onClick += ClickGet;
    }
    /// <summary>
    /// 等待中更新剩餘時間
    /// </summary>
    void Update()
    {
        // Only a waiting quest changes with time: its countdown runs, and the quest shows once the
        // wait is over.
        if (Quest != null && IsWaiting)
        {
            ReShowElement();
        }
    }
    /// <summary>
    /// 設定資料
    /// </summary>
    /// <param name="quest">任務</param>
    /// <param name="now">目前進度</param>
    public void SetData(QuestObject quest, int now)
    {
        Quest = quest;
        Now = now;
    }
    /// <summary>
    /// 重新顯示
    /// </summary>
    public void ReShowElement()
    {
        if (Quest == null)
            return;

        int count = SingletonTable<QuestTable, QuestData>.Instance.Count(Quest.ID);

        // A quest whose start time is still ahead shows only the wait; progress is not counted
        // until then.
        IsWaiting = System.DateTime.Compare(Quest.NextQuestTime, UnbiasedTime.Instance.Now()) > 0;

        if (IsWaiting)
        {
            int seconds = (int)new System.TimeSpan(Quest.NextQuestTime.Ticks - UnbiasedTime.Instance.Now().Ticks).TotalSeconds;

            GameObjectWait.SetActive(true);
            TextWaitTime.text = string.Format(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2300008), GameStringSystem.TimeString(seconds));
            TextQuest.text = string.Empty;
            TextProgress.text = string.Empty;
            TextReward.text = string.Empty;
            GameObjectNew.SetActive(false);
            GameObjectButtonGet.SetActive(false);
            return;
        }

        GameObjectWait.SetActive(false);
        TextWaitTime.text = string.Empty;

        // The text of the quest's type (4000000 + its QuestType, which starts at 1), with {0} the
        // count and {1} the animal of an AnimalCount quest.
        string animalName = string.Empty;
        if (Quest.AnimalID != 0)
        {
            animalName = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(SingletonTable<AnimalTable, AnimalData>.Instance.Name(Quest.AnimalID));
        }
        int textID = 4000000 + SingletonTable<QuestTable, QuestData>.Instance.Type(Quest.ID);
        TextQuest.text = string.Format(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(textID), count, animalName);

        TextProgress.text = Mathf.Min(Now, count).ToString() + "/" + count.ToString();
        TextReward.text = "x" + SingletonTable<QuestTable, QuestData>.Instance.Reward(Quest.ID).ToString();

        GameObjectNew.SetActive(Quest.IsNew);
        GameObjectButtonGet.SetActive(Now >= count);
    }
    /// <summary>
    /// 增加進度
    /// </summary>
    public void AddProgress()
    {
        // QuestPage calls this before it counts the quest itself, so the shown progress is moved on
        // here, stopping at the count as the quest does.
        if (Quest == null)
            return;

        if (Now < SingletonTable<QuestTable, QuestData>.Instance.Count(Quest.ID))
            Now++;

        ReShowElement();
    }
    /// <summary>
    /// 領取任務獎勵
    /// </summary>
    private void ClickGet(GameObject gameObjectClick)
    {
        if (Quest == null)
            return;

        // The saved progress decides, so a quest that is not finished gives nothing.
        if (Quest.Now < SingletonTable<QuestTable, QuestData>.Instance.Count(Quest.ID))
            return;

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        SingletonMono<GameMainSystem>.Instance.Daimond += SingletonTable<QuestTable, QuestData>.Instance.Reward(Quest.ID);

        UIPage<QuestPage>.Instance.AddFinishQuest();
        // The slot gets its next quest, which redraws all three elements.
        UIPage<QuestPage>.Instance.SetNewQuest(Quest.Index);
    }
}
