using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 圖鑑頁面
/// </summary>
public class AlbumPage : UIPage<AlbumPage>
{
    /// <summary>
    /// 預製物 - 拼圖物件
    /// </summary>
    [SerializeField]
    private GameObject PrefabPuzzleElement;
    /// <summary>
    /// 圖鑑動物節點
    /// </summary>
    [SerializeField]
    private RectTransform RectTransformAlbumGroup;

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
    /// 複製出來的物件清單
    /// </summary>
    private List<GameObject> ListCloneElement = new List<GameObject>();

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
    }
    /// <summary>
    /// 建立每隻動物的圖鑑
    /// </summary>
    private void SetAlbumData()
    {
        // Every animal of the table in its order; PuzzleElement shows its icon, name and rank.
        List<int> listID = SingletonTable<AnimalTable, AnimalData>.Instance.ListID;

        for (int i = 0; i < listID.Count; i++)
        {
            GameObject element = GameObject.Instantiate(PrefabPuzzleElement);
            element.transform.SetParent(RectTransformAlbumGroup, false);
            element.GetComponent<PuzzleElement>().SetData(listID[i], string.Empty);

            ListCloneElement.Add(element);
        }
    }
    /// <summary>
    /// 清除圖鑑
    /// </summary>
    private void ClearAlbumData()
    {
        for (int i = 0; i < ListCloneElement.Count; i++)
        {
            Destroy(ListCloneElement[i]);
        }
        ListCloneElement.Clear();
    }
    /// <summary>
    /// 開啟頁面
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();
        SingletonMono<GameUIButton>.Instance.ShowButtonOption();

        SetAlbumData();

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
        ClearAlbumData();

        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();
        SingletonMono<GameUIButton>.Instance.ShowLevelGroup();
        SingletonMono<GameUIButton>.Instance.HideButtonOption();

        GameObjectButtonShop.SetActive(true);
        // The quest and daily buttons only return after the tutorial, as in SelectAnimalPage.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStepName.QuestComplete)
        {
            GameObjectButtonQuest.SetActive(true);
            GameObjectButtonDaily.SetActive(true);

            UIPage<DailyPage>.Instance.CheckCanGet();
            UIPage<QuestPage>.Instance.CheckHaveNewQuest();
        }

        base.ClosePage();
    }
}
