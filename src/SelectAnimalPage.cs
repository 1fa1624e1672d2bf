/*
 * Lets the player pick the animal for one zoo place. SetData takes the place index and a purchase
 * callback, and builds one button for each animal that the animal table lists for that place. A
 * click on an animal with a non-zero rank puts a new AnimalObject at that index in ZooGroup,
 * spawns it, runs the callback and reports an unlocked place to QuestPage. ClosePage destroys the
 * buttons and drops the callback, so SetData is expected to run again before each opening. During
 * the two select tutorial steps, OpenPage places a hint hand and mask for the current screen
 * aspect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選擇動物頁
/// </summary>
public class SelectAnimalPage : UIPage<SelectAnimalPage>
{
    /// <summary>
    /// 預製物 - 拼圖物件
    /// </summary>
    [SerializeField]
    private GameObject PrefabPuzzleElement;
    /// <summary>
    /// 適合地塊選擇節點
    /// </summary>
    [SerializeField]
    private RectTransform RectTransformSelectGroup;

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
    /// 加鑽石錨點
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonAddDaimond;
    /// <summary>
    /// 種子錨點
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonSeed;
    /// <summary>
    /// 我的專區
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonHave;
    /// <summary>
    /// 購買
    /// </summary>
    private CostBuyAnimal CostBuyAnimalEvent;
    /// <summary>
    /// 來源索引
    /// </summary>
    private int Index;
    /// <summary>
    /// 複製出來的物件清單
    /// </summary>
    private List<GameObject> ListCloneButton = new List<GameObject>();
    /// <summary>
    /// 動物ID清單
    /// </summary>
    private List<int> ListZooPlaceAnimal = new List<int>();

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        // Registered in Awake so the shared instance exists before any Start runs.
        Instance = this;

        RectTransformPage.anchoredPosition = Vector2.up * 3000f;
    }
    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        AddOnClick(GameObjectButtonClose, DoClose);
    }
    /// <summary>
    /// 設定資料
    /// </summary>
    /// <param name="index">來源索引</param>
    public void SetData(int index, CostBuyAnimal costBuyAnimal)
    {
        // Kept until ClosePage. If it is null, a valid pick only closes the page and spawns
        // nothing.
        CostBuyAnimalEvent = costBuyAnimal;

        Index = index;

        // Buttons are added to ListCloneButton without clearing it first; ClosePage clears it, so
        // each SetData is expected to follow a close.
        ListZooPlaceAnimal = SingletonTable<AnimalTable, AnimalData>.Instance.GetZooPlaceAnimal(index);

        for (int i = 0; i < ListZooPlaceAnimal.Count; i++)
        {
            var button = GameObject.Instantiate(PrefabPuzzleElement);
            // With worldPositionStays false, the prefab keeps its own local layout under the
            // select group.
            button.transform.SetParent(RectTransformSelectGroup, false);
            button.GetComponent<PuzzleElement>().SetData(ListZooPlaceAnimal[i], string.Empty);
            // Each button's position in ListCloneButton matches its animal's index in
            // ListZooPlaceAnimal, and DoAnimalSelect relies on this.
            AddOnClick(button, DoAnimalSelect);

            ListCloneButton.Add(button);
        }
    }
    /// <summary>
    /// 開啟頁面
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();

        GameObjectButtonShop.SetActive(false);
        GameObjectButtonQuest.SetActive(false);
        GameObjectButtonDaily.SetActive(false);

        // Only the two select tutorial steps get a hint hand and mask.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Select_1st ||
            Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Select_2nd)
        {
            // The hint offsets differ for 4:3, for 18:9, and for every other aspect.
            if (DpiSystem.NowDPI == DPI.DPI_4_3)
            {
                SingletonMono<NoobSystem>.Instance.SetTipsHandPos(new Vector2(-300, 300));
                SingletonMono<NoobSystem>.Instance.SetTipsMask(new Vector2(-500, 425), 2);
            }
            else if (DpiSystem.NowDPI == DPI.DPI_18_9)
            {
                SingletonMono<NoobSystem>.Instance.SetTipsHandPos(new Vector2(-450, 50));
                SingletonMono<NoobSystem>.Instance.SetTipsMask(new Vector2(-580, 240), 2);
            }
            else
            {
                SingletonMono<NoobSystem>.Instance.SetTipsHandPos(new Vector2(-250, 50));
                SingletonMono<NoobSystem>.Instance.SetTipsMask(new Vector2(-440, 240), 2);
            }
        }

        base.OpenPage();
    }
    /// <summary>
    /// 選擇動物
    /// </summary>
    private void DoAnimalSelect(GameObject gameObjectClick)
    {
        // Maps the clicked button back to its animal through the matching list index.
        int animalIndex = ListCloneButton.IndexOf(gameObjectClick);
        // An animal with rank 0 ignores the click: no sound plays and the page stays open.
        if (Singleton<PlayerDataSystem>.Instance.AnimalNowRank(ListZooPlaceAnimal[animalIndex]) == 0)
        {
            return;
        }

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (CostBuyAnimalEvent != null)
        {
            // The slot is replaced before CloneAnimal runs, so the spawn uses the newly picked
            // animal.
            SingletonMono<ZooGroup>.Instance.AnimalObjects[Index] = new AnimalObject(ListZooPlaceAnimal[animalIndex]);

            SingletonMono<ZooGroup>.Instance.CloneAnimal(Index);

            CostBuyAnimalEvent();

            // Slot index 8, the ninth place counted from zero, also sets IsOpen9TH.
            if(Index == 8)
                Singleton<PlayerDataSystem>.Instance.IsOpen9TH = true;

            // Counts as an unlocked place for quest progress, which QuestPage only records after
            // the tutorial.
            UIPage<QuestPage>.Instance.AddUnlockPlace();
        }

        // Closes after any click that passes the rank check, whether or not a callback was set.
        ClosePage();
    }
    /// <summary>
    /// 關閉頁面
    /// </summary>
    public override void ClosePage()
    {
        // Destroys the cloned buttons and empties both lists so the next SetData starts with an
        // empty group.
        for (int i = 0; i < ListCloneButton.Count; i++)
        {
            Destroy(ListCloneButton[i]);
        }
        ListCloneButton.Clear();
        ListZooPlaceAnimal.Clear();
        CostBuyAnimalEvent = null;

        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();
        SingletonMono<GameUIButton>.Instance.ShowLevelGroup();

        GameObjectButtonShop.SetActive(true);
        // The quest and daily anchors come back only once the tutorial has reached QuestComplete;
        // the shop anchor always returns.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.QuestComplete)
        {
            GameObjectButtonQuest.SetActive(true);
            GameObjectButtonDaily.SetActive(true);
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.QuestComplete)
        {
            UIPage<DailyPage>.Instance.CheckCanGet();
            UIPage<QuestPage>.Instance.CheckHaveNewQuest();
        }
        base.ClosePage();
    }
}
