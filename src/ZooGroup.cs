using System;
using System.Collections;
using System.Collections.Generic;
using BigNumber;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 動物園的九個場地: unlocking, earning, collecting, add-count mode and the wild release run.
/// </summary>
public class ZooGroup : SingletonMono<ZooGroup>
{
    /// <summary>
    /// 場地價格: place 0 is free, place 1 costs 60 (the tutorial points there at 60 money).
    /// </summary>
    private static readonly string[] PlacePrice = { "0", "60", "1500", "30000", "500000", "25000000", "300000000", "5000000000", "80000000000" };

    /// <summary>
    /// 場地 (點擊: 解鎖或收取)
    /// </summary>
    [SerializeField]
    private GameObject[] GameObjectPlaces = new GameObject[9];
    /// <summary>
    /// 場地上的動物群組
    /// </summary>
    [SerializeField]
    private GameObject[] GameObjectAnimalGroups = new GameObject[9];
    /// <summary>
    /// 數量增加模式 - 加一隻的按鈕
    /// </summary>
    [SerializeField]
    private GameObject[] GameObjectAddButtons = new GameObject[9];
    /// <summary>
    /// 場地文字: waiting money of an open place, price of the next place to unlock
    /// </summary>
    [SerializeField]
    private Text[] TextsPlace = new Text[9];
    /// <summary>
    /// 數量增加模式文字: count and price of one more
    /// </summary>
    [SerializeField]
    private Text[] TextsAddPrice = new Text[9];

    /// <summary>
    /// 小猴事件中: earning runs twice a second
    /// </summary>
    public bool IsRunSpeedDouble;
    /// <summary>
    /// 野放中: no earning, no taps
    /// </summary>
    public bool IsDoWildRelease;

    /// <summary>
    /// 動物存檔 (null: the place is locked)
    /// </summary>
    public AnimalObject[] AnimalObjects => Singleton<PlayerDataSystem>.Instance.AnimalObject;

    /// <summary>
    /// The animal objects shown on each place.
    /// </summary>
    private List<GameObject>[] ListCloneAnimal = new List<GameObject>[9];

    private float AnimatorSpeed = 1f;

    void Start()
    {
        for (int i = 0; i < GameObjectPlaces.Length; i++)
        {
            ListCloneAnimal[i] = new List<GameObject>();

            EventTriggerListener.Get(GameObjectPlaces[i]).onClick += ClickPlace;
            EventTriggerListener.Get(GameObjectAddButtons[i]).onClick += ClickAdd;

            if (AnimalObjects[i] != null)
            {
                CloneAnimal(i);
            }
        }

        ShowAnimal();

        EarnBackTime();

        if (Singleton<PlayerDataSystem>.Instance.IsOpen6Place)
        {
            SingletonMono<GameUIButton>.Instance.ShowCar();
        }

        StartCoroutine(RunEarn());
    }

    /// <summary>
    /// Back from the background: the time away is earned.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            EarnBackTime();
        }
    }

    #region  **********  場地  **********
    /// <summary>
    /// 場地價格
    /// </summary>
    private StdBigNumber PlacePriceOf(int place) => new StdBigNumber(PlacePrice[place]);

    /// <summary>
    /// The first locked place (places open in order), or -1 when all nine are open.
    /// </summary>
    private int NextPlace()
    {
        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            if (AnimalObjects[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 點擊場地: an open place gives its waiting money, the next locked place opens the animal
    /// choice when the money is enough.
    /// </summary>
    private void ClickPlace(GameObject gameObjectClick)
    {
        int place = Array.IndexOf(GameObjectPlaces, gameObjectClick);

        if (IsDoWildRelease)
        {
            return;
        }

        if (SingletonMono<UIPageManager>.Instance.HavePageOpen() || SingletonMono<UIPageManager>.Instance.HavePopupOpen())
        {
            return;
        }

        if (AnimalObjects[place] != null)
        {
            CollectPlace(place);
            return;
        }

        if (place != NextPlace())
        {
            return;
        }

        // The tutorial opens the second place only at its own step.
        if (place == 1 && Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Unlock_2nd_Place)
        {
            return;
        }

        if (SingletonMono<GameMainSystem>.Instance.Money < PlacePriceOf(place))
        {
            return;
        }

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Unlock_1st_Place || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Unlock_2nd_Place)
        {
            Singleton<PlayerDataSystem>.Instance.NoobStep++;
            SingletonMono<NoobSystem>.Instance.FalseTips();
        }

        UIPage<SelectAnimalPage>.Instance.SetData(place, () => BuyPlace(place));
        UIPage<SelectAnimalPage>.Instance.OpenPage();
    }

    /// <summary>
    /// 支付場地: called by SelectAnimalPage once the animal is placed.
    /// </summary>
    private void BuyPlace(int place)
    {
        SingletonMono<GameMainSystem>.Instance.Money -= PlacePriceOf(place);
        SingletonMono<GameMainSystem>.Instance.EXP += SingletonTable<AnimalTable, AnimalData>.Instance.Exp(AnimalObjects[place].ID);

        // The sixth place brings the wild release car.
        if (place == 5)
        {
            Singleton<PlayerDataSystem>.Instance.IsOpen6Place = true;
            SingletonMono<GameUIButton>.Instance.ShowCar();
        }

        ShowTexts();
    }

    /// <summary>
    /// 收取: the place's waiting money goes into Money and the total earned.
    /// </summary>
    private void CollectPlace(int place)
    {
        StdBigNumber earn = new StdBigNumber(AnimalObjects[place].SaveEarn);
        if (earn <= 0)
        {
            return;
        }

        AnimalObjects[place].SaveEarn = "0";
        SingletonMono<GameMainSystem>.Instance.Money += earn;
        Singleton<PlayerDataSystem>.Instance.TotalAwardMoney += earn;

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Drop);

        ShowTexts();
    }

    /// <summary>
    /// 數量增加模式: one more animal for money.
    /// </summary>
    private void ClickAdd(GameObject gameObjectClick)
    {
        int place = Array.IndexOf(GameObjectAddButtons, gameObjectClick);
        AnimalObject animal = AnimalObjects[place];

        if (animal == null || IsDoWildRelease)
        {
            return;
        }

        StdBigNumber price = SingletonTable<AnimalTable, AnimalData>.Instance.AddPrice(animal.ID, animal.Count);
        if (SingletonMono<GameMainSystem>.Instance.Money < price)
        {
            return;
        }

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        SingletonMono<GameMainSystem>.Instance.Money -= price;
        animal.Count++;
        SingletonMono<GameMainSystem>.Instance.EXP += SingletonTable<AnimalTable, AnimalData>.Instance.Exp(animal.ID);
        UIPage<QuestPage>.Instance.AddAnimalCount(animal.ID);

        CloneAnimal(place);
        ShowTexts();
    }
    #endregion

    #region  **********  動物  **********
    /// <summary>
    /// One animal object per Count on the place.
    /// </summary>
    public void CloneAnimal(int place)
    {
        AnimalObject animal = AnimalObjects[place];
        int count = animal == null ? 0 : animal.Count;

        while (ListCloneAnimal[place].Count > count)
        {
            Destroy(ListCloneAnimal[place][ListCloneAnimal[place].Count - 1]);
            ListCloneAnimal[place].RemoveAt(ListCloneAnimal[place].Count - 1);
        }

        while (ListCloneAnimal[place].Count < count)
        {
            string iconName = SingletonTable<AnimalTable, AnimalData>.Instance.IconName(animal.ID);

            GameObject clone = new GameObject(iconName);
            clone.transform.SetParent(GameObjectAnimalGroups[place].transform, false);
            clone.AddComponent<Image>().sprite = AssetBundleManager.Icon(iconName);
            Animator animator = clone.AddComponent<Animator>();
            animator.speed = AnimatorSpeed;
            animator.Play("Walk");

            ListCloneAnimal[place].Add(clone);
        }

        ShowTexts();
    }

    /// <summary>
    /// 進入數量增加模式: animals hidden, add buttons of the open places shown.
    /// </summary>
    public void HideAnimal()
    {
        for (int i = 0; i < GameObjectAnimalGroups.Length; i++)
        {
            GameObjectAnimalGroups[i].SetActive(false);
        }

        ShowTexts();
    }

    /// <summary>
    /// 離開數量增加模式: animals shown, add buttons hidden.
    /// </summary>
    public void ShowAnimal()
    {
        for (int i = 0; i < GameObjectAnimalGroups.Length; i++)
        {
            GameObjectAnimalGroups[i].SetActive(true);
        }

        ShowTexts();
    }

    /// <summary>
    /// 動物動畫速度
    /// </summary>
    public void AnimalAnimatorSpeed(float speed)
    {
        AnimatorSpeed = speed;

        for (int i = 0; i < ListCloneAnimal.Length; i++)
        {
            for (int j = 0; j < ListCloneAnimal[i].Count; j++)
            {
                ListCloneAnimal[i][j].GetComponent<Animator>().speed = speed;
            }
        }
    }

    /// <summary>
    /// Place texts and add buttons follow the places and the mode.
    /// </summary>
    private void ShowTexts()
    {
        int next = NextPlace();

        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            AnimalObject animal = AnimalObjects[i];

            if (animal != null)
            {
                TextsPlace[i].text = GameStringSystem.BigNumberString(new StdBigNumber(animal.SaveEarn));
                TextsAddPrice[i].text = "x" + animal.Count + " " + GameStringSystem.BigNumberString(SingletonTable<AnimalTable, AnimalData>.Instance.AddPrice(animal.ID, animal.Count));
            }
            else if (i == next)
            {
                TextsPlace[i].text = GameStringSystem.BigNumberString(PlacePriceOf(i));
                TextsAddPrice[i].text = string.Empty;
            }
            else
            {
                TextsPlace[i].text = string.Empty;
                TextsAddPrice[i].text = string.Empty;
            }

            GameObjectAddButtons[i].SetActive(SingletonMono<GameUIButton>.Instance.IsShowAddCount && animal != null);
            TextsAddPrice[i].gameObject.SetActive(SingletonMono<GameUIButton>.Instance.IsShowAddCount && animal != null);
        }
    }
    #endregion

    #region  **********  收入  **********
    /// <summary>
    /// Earning each second (each half second while the monkey runs).
    /// </summary>
    private IEnumerator RunEarn()
    {
        while (true)
        {
            yield return new WaitForSeconds(IsRunSpeedDouble ? 0.5f : 1f);

            if (IsDoWildRelease)
            {
                continue;
            }

            EarnOnce();
        }
    }

    /// <summary>
    /// Seed bonus in percent: 100 plus (2 + StaticSeedPer)% per seed.
    /// </summary>
    private StdBigNumber SeedPercent()
    {
        return Singleton<PlayerDataSystem>.Instance.Seed * (2 + Singleton<PlayerDataSystem>.Instance.StaticSeedPer) + 100;
    }

    /// <summary>
    /// One second of earning for a place: earning x Count, plus the seed bonus.
    /// </summary>
    private StdBigNumber EarnPerSecond(int place)
    {
        AnimalObject animal = AnimalObjects[place];
        return SingletonTable<AnimalTable, AnimalData>.Instance.Earn(animal.ID) * animal.Count * SeedPercent() / 100;
    }

    /// <summary>
    /// Every place earns into its waiting money, x2 for the bullhorn and x2 for the rainbow; the
    /// shop's auto places collect at once unless the away popup is open.
    /// </summary>
    private void EarnOnce()
    {
        DateTime now = UnbiasedTime.Instance.Now();
        int times = 1;
        if (DateTime.Compare(Singleton<PlayerDataSystem>.Instance.CloudEndTime, now) > 0)
        {
            times *= 2;
        }
        if (DateTime.Compare(Singleton<PlayerDataSystem>.Instance.RanbowFinishTime, now) > 0)
        {
            times *= 2;
        }

        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            if (AnimalObjects[i] == null)
            {
                continue;
            }

            StdBigNumber earn = EarnPerSecond(i) * times;
            AnimalObjects[i].SaveEarn = (new StdBigNumber(AnimalObjects[i].SaveEarn) + earn).ToString();

            if (IsRunSpeedDouble)
            {
                PlayerPrefsManager.DoubleSpeedEarn += earn;
            }

            if (Singleton<PlayerDataSystem>.Instance.GetShopMoneyBuyList().Contains(AnimalObjects[i].ID) && !SingletonMono<PopupPageBackEarn>.Instance.IsOpen)
            {
                CollectPlace(i);
            }
        }

        ShowTexts();
    }

    /// <summary>
    /// The time since CloseTime is earned into the waiting money. Both boosts run from CloseTime
    /// until their end, so each doubles the first part of the time away.
    /// </summary>
    private void EarnBackTime()
    {
        int seconds = Singleton<PlayerDataSystem>.Instance.BackGameTimeSpan();
        if (seconds <= 0)
        {
            return;
        }

        DateTime closeTime = Singleton<PlayerDataSystem>.Instance.CloseTime;
        int bullhorn = BoostSeconds(Singleton<PlayerDataSystem>.Instance.CloudEndTime, closeTime, seconds);
        int rainbow = BoostSeconds(Singleton<PlayerDataSystem>.Instance.RanbowFinishTime, closeTime, seconds);

        // x2 for each boost: seconds + bullhorn + rainbow, and the time with both counts 4 times.
        StdBigNumber earnSeconds = (StdBigNumber)seconds + bullhorn + rainbow + Mathf.Min(bullhorn, rainbow);

        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            if (AnimalObjects[i] != null)
            {
                AnimalObjects[i].SaveEarn = (new StdBigNumber(AnimalObjects[i].SaveEarn) + EarnPerSecond(i) * earnSeconds).ToString();
            }
        }

        ShowTexts();
    }

    /// <summary>
    /// Seconds of a boost ending at end, counted from from, at most max.
    /// </summary>
    private int BoostSeconds(DateTime end, DateTime from, int max)
    {
        double seconds = (end - from).TotalSeconds;
        if (seconds <= 0)
        {
            return 0;
        }
        return seconds >= max ? max : (int)seconds;
    }

    /// <summary>
    /// 所有場地的待收金額
    /// </summary>
    public StdBigNumber AllSaveEarnTotal()
    {
        StdBigNumber total = 0;
        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            if (AnimalObjects[i] != null)
            {
                total += new StdBigNumber(AnimalObjects[i].SaveEarn);
            }
        }
        return total;
    }

    /// <summary>
    /// 待收金額加倍 (the away popup's doubling)
    /// </summary>
    public void AnimalSaveEarnMoreTimes(int times)
    {
        for (int i = 0; i < AnimalObjects.Length; i++)
        {
            if (AnimalObjects[i] != null)
            {
                AnimalObjects[i].SaveEarn = (new StdBigNumber(AnimalObjects[i].SaveEarn) * times).ToString();
            }
        }

        ShowTexts();
    }
    #endregion

    #region  **********  野放  **********
    /// <summary>
    /// 野放: the balloon flies in, the car drives the animals off, the run is reset and the Game
    /// scene loads again with the seeds popup.
    /// </summary>
    public IEnumerator CheckRunWildRelease()
    {
        IsDoWildRelease = true;

        SingletonMono<GameMainSystem>.Instance.ShowBalloon();
        SingletonMono<GameUIButton>.Instance.HideCar();

        for (int i = 0; i < GameObjectAnimalGroups.Length; i++)
        {
            GameObjectAnimalGroups[i].SetActive(false);
        }

        yield return new WaitForSeconds(3f);

        SingletonMono<GameMainSystem>.Instance.WildReleaseValueSet();
        PlayerPrefsManager.IsBackFromWildRelease = true;

        SceneManager.LoadScene("Game");
    }
    #endregion
}
