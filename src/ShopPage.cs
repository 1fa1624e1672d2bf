using BigNumber;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店頁: the money tab sells each animal's "auto" (its place collects by itself), the gem tab
/// sells diamonds through the store.
/// </summary>
public class ShopPage : UIPage<ShopPage>
{
    /// <summary>
    /// 分頁按鈕 - 金錢
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonMoneyTab;
    /// <summary>
    /// 分頁按鈕 - 鑽石
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonDaimondTab;
    /// <summary>
    /// 金錢分頁 - 每隻動物的自動收取購買按鈕 (ListID order)
    /// </summary>
    [SerializeField]
    private GameObject[] GameObjectButtonsAuto = new GameObject[9];
    /// <summary>
    /// 金錢分頁 - 動物名稱
    /// </summary>
    [SerializeField]
    private Text[] TextsAutoName = new Text[9];
    /// <summary>
    /// 金錢分頁 - 價格 (or bought)
    /// </summary>
    [SerializeField]
    private Text[] TextsAutoPrice = new Text[9];
    /// <summary>
    /// 鑽石分頁 - gem1 ~ gem5 購買按鈕
    /// </summary>
    [SerializeField]
    private GameObject[] GameObjectButtonsGem = new GameObject[5];
    /// <summary>
    /// 鑽石分頁 - 商店價格
    /// </summary>
    [SerializeField]
    private Text[] TextsGemPrice = new Text[5];

    /// <summary>
    /// 商品 ID, one per gem button
    /// </summary>
    private string[] ProductIDs = { PurchaserManager.kProductIDgem1, PurchaserManager.kProductIDgem2, PurchaserManager.kProductIDgem3, PurchaserManager.kProductIDgem4, PurchaserManager.kProductIDgem5 };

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
        AddOnClick(GameObjectButtonMoneyTab, ClickMoneyTab);
        AddOnClick(GameObjectButtonDaimondTab, ClickDaimondTab);

        for (int i = 0; i < GameObjectButtonsAuto.Length; i++)
        {
            AddOnClick(GameObjectButtonsAuto[i], ClickBuyAuto);
        }

        for (int i = 0; i < GameObjectButtonsGem.Length; i++)
        {
            AddOnClick(GameObjectButtonsGem[i], ClickBuyGem);
        }

        ShowTab(false, false);
    }

    /// <summary>
    /// 開啟頁面 (on the money tab)
    /// </summary>
    public override void OpenPage()
    {
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();
        SingletonMono<GameUIButton>.Instance.HideLevelGroup();
        SingletonMono<GameUIButton>.Instance.ShowButtonOption();

        ShowTab(true, false);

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

        ShowTab(false, false);

        base.ClosePage();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_ShopPage)
        {
            SingletonMono<NoobSystem>.Instance.CheckClosePage();
        }
    }

    /// <summary>
    /// 切換到鑽石分頁
    /// </summary>
    public void SwitchToDaimondAdd()
    {
        ShowTab(false, true);
    }

    private void ClickMoneyTab(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
        ShowTab(true, false);
    }

    private void ClickDaimondTab(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
        SwitchToDaimondAdd();
    }

    /// <summary>
    /// Shows the buttons of one tab (or none while the page is closed) and fills their texts.
    /// </summary>
    private void ShowTab(bool isMoney, bool isDaimond)
    {
        GameObjectButtonMoneyTab.SetActive(isMoney || isDaimond);
        GameObjectButtonDaimondTab.SetActive(isMoney || isDaimond);

        for (int i = 0; i < GameObjectButtonsAuto.Length; i++)
        {
            GameObjectButtonsAuto[i].SetActive(isMoney);
            TextsAutoName[i].gameObject.SetActive(isMoney);
            TextsAutoPrice[i].gameObject.SetActive(isMoney);
        }

        for (int i = 0; i < GameObjectButtonsGem.Length; i++)
        {
            GameObjectButtonsGem[i].SetActive(isDaimond);
            TextsGemPrice[i].gameObject.SetActive(isDaimond);
        }

        if (isMoney)
        {
            ShowAutoTexts();
        }

        if (isDaimond)
        {
            for (int i = 0; i < TextsGemPrice.Length; i++)
            {
                TextsGemPrice[i].text = SingletonMono<PurchaserManager>.Instance.ProductPrice(ProductIDs[i]);
            }
        }
    }

    /// <summary>
    /// Name and price of each animal's auto, or "bought".
    /// </summary>
    private void ShowAutoTexts()
    {
        for (int i = 0; i < GameObjectButtonsAuto.Length; i++)
        {
            int id = SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i];

            TextsAutoName[i].text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(SingletonTable<AnimalTable, AnimalData>.Instance.Name(id));

            if (Singleton<PlayerDataSystem>.Instance.GetShopMoneyBuyList().Contains(id))
            {
                TextsAutoPrice[i].text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2200001);
            }
            else
            {
                TextsAutoPrice[i].text = GameStringSystem.BigNumberString(SingletonTable<AnimalTable, AnimalData>.Instance.AutoPrice(id));
            }
        }
    }

    /// <summary>
    /// 購買自動收取: once per animal, for an animal living in the zoo, paid with Money.
    /// </summary>
    private void ClickBuyAuto(GameObject gameObjectClick)
    {
        int id = SingletonTable<AnimalTable, AnimalData>.Instance.ListID[System.Array.IndexOf(GameObjectButtonsAuto, gameObjectClick)];

        if (Singleton<PlayerDataSystem>.Instance.GetShopMoneyBuyList().Contains(id))
        {
            return;
        }

        AnimalObject animal = SingletonMono<ZooGroup>.Instance.AnimalObjects[SingletonTable<AnimalTable, AnimalData>.Instance.Place(id)];
        if (animal == null || animal.ID != id)
        {
            return;
        }

        StdBigNumber price = SingletonTable<AnimalTable, AnimalData>.Instance.AutoPrice(id);
        if (SingletonMono<GameMainSystem>.Instance.Money < price)
        {
            return;
        }

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        SingletonMono<GameMainSystem>.Instance.Money -= price;
        Singleton<PlayerDataSystem>.Instance.ShopMoneyBuyListAdd(id);

        ShowAutoTexts();
    }

    /// <summary>
    /// 購買鑽石: the store answers through PurchaserManager.
    /// </summary>
    private void ClickBuyGem(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        SingletonMono<PurchaserManager>.Instance.BuyProductID(ProductIDs[System.Array.IndexOf(GameObjectButtonsGem, gameObjectClick)]);
    }
}
