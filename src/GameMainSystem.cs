/*
 * Drives the main game screen. The property setters for level, experience, money, diamonds and
 * seeds update their UI text and write through to PlayerDataSystem, so assigning a property
 * changes both the display and the saved data. Awake redirects to the Loading scene if this scene
 * was not reached through AwakeSystem, then copies the saved values into the properties. Start and
 * the resume callbacks run the daily-reset and away-earnings checks against CloseTime. Update
 * refreshes the box, animal-count and bullhorn indicators every frame, and the quit, pause and
 * focus-loss callbacks stamp CloseTime and save.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using BigNumber;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMainSystem : SingletonMono<GameMainSystem>
{
    #region 數值區
    public RectTransform RectTransformCanvasGameUI;
    public RectTransform RectTransformImageCar;

    public RectTransform RectTransformImagePlayerBack;
    public RectTransform RectTransformImageMoneyIcon;
    public RectTransform RectTransformImageDaimondIcon;
    public RectTransform RectTransformImageSeedIcon;

    [SerializeField]
    private Text TextLevel;
    [SerializeField]
    private Slider SliderExp;
    private uint level = 1;
    public uint Level
    {
        get
        {
            return this.level;
        }
        set
        {
            this.level = value;
            TextLevel.text = level.ToString();
            Singleton<PlayerDataSystem>.Instance.Level = this.level;

            // Experience needed for the next level is 50 + 0.5·(L−1)·(L+10): level 1 needs 50,
            // level 2 needs 56 and level 3 needs 50 + 0.5·2·13 = 63.
            SliderExp.maxValue = 50 + 0.5f * (this.level - 1) * (this.level + 10);
        }
    }

    private uint exp;
    public uint EXP
    {
        get
        {
            return this.exp;
        }
        set
        {
            this.exp = value;
            SliderExp.value = this.exp;

            // The check uses the field rather than SliderExp.value, because the slider clamps its
            // value to its range. LevelUp assigns the remainder back through this same setter, so
            // one large gain cascades through as many level-ups as it covers. The save below then
            // reads the already-reduced field.
            if (this.exp >= SliderExp.maxValue)
            {
                LevelUp();
            }
            Singleton<PlayerDataSystem>.Instance.Exp = this.exp;
        }
    }

    [SerializeField]
    private Text TextMoney;
    private StdBigNumber money = new StdBigNumber("0");
    public StdBigNumber Money
    {
        get
        {
            return this.money;
        }
        set
        {
            // Each currency setter refreshes its label and the saved value together, so gains are
            // applied by reading and reassigning, as in Daimond + 15.
            this.money = value;
            TextMoney.text = GameStringSystem.BigNumberString(this.money);
            Singleton<PlayerDataSystem>.Instance.Money = this.money;
        }
    }


    [SerializeField]
    private Text TextDaimond;
    private StdBigNumber daimond = new StdBigNumber("0");
    public StdBigNumber Daimond
    {
        get
        {
            return this.daimond;
        }
        set
        {
            this.daimond = value;
            TextDaimond.text = GameStringSystem.BigNumberString(this.daimond);
            Singleton<PlayerDataSystem>.Instance.Daimond = this.daimond;
        }
    }

    [SerializeField]
    private Text TextSeed;
    private StdBigNumber seed = new StdBigNumber("0");
    public StdBigNumber Seed
    {
        get
        {
            return this.seed;
        }
        set
        {
            this.seed = value;
            TextSeed.text = GameStringSystem.BigNumberString(this.seed);
            Singleton<PlayerDataSystem>.Instance.Seed = this.seed;
        }
    }

    [SerializeField]
    private Text TextHave;

    [SerializeField]
    private Text TextBullhornTime;
    [SerializeField]
    private Animator AnimatorBullhorn;

    [SerializeField]
    private NoobSystem NoobSystem;

    [SerializeField]
    private RectTransform RectTransformLevelUpGroup;

    [SerializeField]
    private RectTransform RectTransformImageBalloon;

    [SerializeField]
    private GameObject BullhornUseTips;

    [SerializeField]
    private Image ImageHaveBoxTips;

    private bool IsPlayingLevelUp = false;
    #endregion

    void Awake()
    {
        // IsLoading is raised by AwakeSystem while it loads this scene, so opening this scene
        // directly sends the player back to Loading. The rest of Awake still runs in this call.
        if (!PlayerPrefsManager.IsLoading)
        {
            SceneManager.LoadScene("Loading");
        }

        AwakeData();

        // After a wild release, the balloon is placed at the centre and then animated out to
        // (2512, 1792), and the return popup opens. The flag is cleared so this happens once.
        if (PlayerPrefsManager.IsBackFromWildRelease)
        {
            RectTransformImageBalloon.anchoredPosition = Vector2.zero;
            HideBalloon();
            SingletonMono<PopupPageWildReleaseBack>.Instance.OpenPage();
            PlayerPrefsManager.IsBackFromWildRelease = false;
        }
    }

    private void AwakeData()
    {
        // Level is assigned before EXP because the EXP setter compares against the slider maximum
        // that the Level setter computes; the reverse order would test the loaded experience
        // against a stale maximum.
        Level       =   Singleton<PlayerDataSystem>.Instance.Level;
        EXP         =   Singleton<PlayerDataSystem>.Instance.Exp;
        Money       =   Singleton<PlayerDataSystem>.Instance.Money;
        Daimond     =   Singleton<PlayerDataSystem>.Instance.Daimond;
        Seed        =   Singleton<PlayerDataSystem>.Instance.Seed;
    }

    void Start()
    {
        // Init is skipped when the Facebook SDK is already initialized, for example when this
        // scene is loaded again in the same session.
        if (!FB.IsInitialized)
        {
            FB.Init();
        }

        CheckMainMusic();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step16_LevelOpen)
        {
            StartCoroutine(LateShowBackEarn());
        }

        // Clears the daily-claim flag once the noon reset has passed since the last close, but
        // only after the tutorial has reached Step18_1_Open.
        if (LoginTomorrow() && 
            Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step18_1_Open)
        {
            Singleton<PlayerDataSystem>.Instance.IsTodayGet = false;
        }

        AnalyticsManager.InitAnalytics();
    }

    private IEnumerator LateShowBackEarn()
    {
        yield return new WaitForSeconds(0.1f);

        // The popup opens when 30 minutes or more separate the saved CloseTime from the unbiased
        // current time; for example, closing at 10:00 and returning at 10:45 gives 45 minutes.
        if (new TimeSpan(UnbiasedTime.Instance.Now().Ticks - Singleton<PlayerDataSystem>.Instance.CloseTime.Ticks).TotalMinutes >= 30)
        {
            SingletonMono<PopupPageBackEarn>.Instance.OpenPage();
        }
    }

    void Update()
    {
        CheckHaveBox();
        CheckHaveAnimal();
        ShowBullhornTimer();
    }
    private void CheckHaveBox()
    {
        // The hint image stays active and is made transparent when no box is owned, rather than
        // being disabled.
        if (Singleton<PlayerDataSystem>.Instance.Box >0)
        { 
            ImageHaveBoxTips.color = Color.white;
        }
        else
        {
            ImageHaveBoxTips.color = Color.clear; 
        }
    }

    private void CheckHaveAnimal()
    {
        int haveCount = 0;
        // Counts every animal ID whose current rank is above zero and shows owned over total, for
        // example "3/12".
        for (int i=0;i< SingletonTable<AnimalTable, AnimalData>.Instance.ListID.Count;i++)
        {
            if (Singleton<PlayerDataSystem>.Instance.AnimalNowRank(SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i]) >0)
            {
                haveCount++;
            }
        }

        TextHave.text = haveCount.ToString() + "/" + SingletonTable<AnimalTable, AnimalData>.Instance.ListID.Count.ToString();
    }

    private void ShowBullhornTimer()
    {
        // Gives the seconds left until CloudEndTime. The cast truncates toward zero, so a
        // remaining fraction under one second reads as 0 and is treated as ended.
        int second = (int)new TimeSpan(Singleton<PlayerDataSystem>.Instance.CloudEndTime.Ticks - UnbiasedTime.Instance.Now().Ticks).TotalSeconds;

        if (second > 0)
        {
            AnimatorBullhorn.Play("Dance");
            TextBullhornTime.text = GameStringSystem.TimeString(second);

            if (BullhornUseTips.activeSelf)
            {
                BullhornUseTips.SetActive(false);
            }
        }
        else
        {
            AnimatorBullhorn.Play("Idle");
            TextBullhornTime.text = string.Empty;

            // With no bullhorn running, the usage tip appears only once the tutorial reaches
            // Step11_Bullhorn. The activeSelf checks avoid calling SetActive every frame.
            if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step11_Bullhorn)
            {
                if (!BullhornUseTips.activeSelf)
                {
                    BullhornUseTips.SetActive(true);
                }
            }
            else
            {
                if (BullhornUseTips.activeSelf)
                {
                    BullhornUseTips.SetActive(false);
                }
            }
        }
    }

    public void CheckMainMusic ()
    {
        // Celebrate plays while CloudEndTime is now or later, otherwise Common. The choice is made
        // when this method is called, not every frame.
        if (DateTime.Compare(Singleton<PlayerDataSystem>.Instance.CloudEndTime, UnbiasedTime.Instance.Now()) >= 0 )
        {
            SingletonMono<MusicManager>.Instance.PlayBGM(BGMName.Celebrate, true);
        }
        else
        {
            SingletonMono<MusicManager>.Instance.PlayBGM(BGMName.Common, true);
        }
    }

    public bool LoginTomorrow ()
    {
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime from = Singleton<PlayerDataSystem>.Instance.CloseTime;
        DateTime to = new DateTime();
        
        // The reset point is the first noon strictly after CloseTime. Closing at 09:00 gives 12:00
        // the same day, while closing at exactly 12:00 or at 15:00 gives 12:00 the next day.
        if (DateTime.Compare( from,  new DateTime(from.Year, from.Month, from.Day, 12, 0, 0)) < 0  )
        {
            to = new DateTime(from.Year, from.Month, from.Day, 12, 0, 0);
        }
        else
        {
            // AddDays handles month and year rollover, so closing on 31 Dec at 18:00 gives 1 Jan
            // at 12:00.
            to = new DateTime(from.AddDays(1).Year, from.AddDays(1).Month, from.AddDays(1).Day, 12, 0, 0);
        }

        // Returns true when now is after the close and at or past that noon; a current time
        // earlier than CloseTime gives false.
        if (DateTime.Compare(now, from) > 0 && DateTime.Compare(now, to) >= 0)
        {
            return true;
        }

        return false;
    }

    public void WildReleaseValueSet ()
    {
        // A wild release empties the zoo to nine blank animal slots, zeroes money, clears both
        // shop purchase lists and resets the static award counters.
        Singleton<PlayerDataSystem>.Instance.AnimalObject = new AnimalObject[9];

        Singleton<PlayerDataSystem>.Instance.Money = 0;
        Singleton<PlayerDataSystem>.Instance.ClearShopMoneyBuyList();
        Singleton<PlayerDataSystem>.Instance.ClearShopSeedBuyList();

        Singleton<PlayerDataSystem>.Instance.AllStaticAwardTimes = 0;
        Singleton<PlayerDataSystem>.Instance.AllStaticCDTimes = 1f;

        // The seed reward is TotalAwardMoney divided by 300,000,000, for example 900,000,000 gives
        // 3. A zero quotient is raised to 1.
        StdBigNumber seedAward = Singleton<PlayerDataSystem>.Instance.TotalAwardMoney / 300000000;
        if (seedAward == 0)
        {
            seedAward = 1;
        }

        // Reads this screen's Seed property before the reward is added below. That addition goes
        // straight to PlayerDataSystem, so neither the Seed property nor its label changes here.
        Singleton<PlayerDataSystem>.Instance.SeedAward = this.Seed * (2 + Singleton<PlayerDataSystem>.Instance.StaticSeedPer);
        // Kept in a static field for reading after this call; it is not written to PlayerPrefs.
        PlayerPrefsManager.SeedBack = seedAward;
        Singleton<PlayerDataSystem>.Instance.Seed += seedAward;

        // These counters are cleared only after they have fed the seed calculations above.
        Singleton<PlayerDataSystem>.Instance.TotalAwardMoney = 0;
        Singleton<PlayerDataSystem>.Instance.StaticSeedPer = 0;
        Singleton<PlayerDataSystem>.Instance.IsOpen6Place = false;

        UIPage<QuestPage>.Instance.AddWildRelease();

        if (NoobSystem != null)
        {
            NoobSystem.AddStepWildRelease();
        }

        // Saves once at the end, after the quest and tutorial updates.
        Singleton<PlayerDataSystem>.Instance.SaveData();
    }

    public void LevelUp ()
    {
        // Takes the current requirement before Level raises the slider maximum, and subtracts it
        // after, so a further level-up in the same gain is checked against the new requirement.
        uint expNeed = (uint)SliderExp.maxValue;

        // For example, at level 1 with 60 EXP, expNeed is 50. The level becomes 2 with a maximum
        // of 56, and EXP becomes 10.
        Level = Level + 1;
        EXP = EXP - expNeed;
        Daimond = Daimond + 15;
        
        // Overlapping level-ups each still grant a level and 15 diamonds, but the sound and banner
        // play only once while the banner coroutine runs.
        if (!IsPlayingLevelUp)
        {
            SingletonMono<MusicManager>.Instance.PlaySound(SoundName.LevelUp);
            StartCoroutine(PlayLevelUpGroup());
        }
    }

    private IEnumerator PlayLevelUpGroup ()
    {
        IsPlayingLevelUp = true;

        // The banner slides in over 0.25 s and is held for the wait, then slides out;
        // IsPlayingLevelUp stays set for the whole span.
        RectTransformLevelUpGroup.DOAnchorPos(new Vector2(0, -100), 0.25f);
        yield return new WaitForSeconds(3.25f);
        RectTransformLevelUpGroup.DOAnchorPos(new Vector2(0, 200), 0.25f);

        // The rating popup appears at levels divisible by 3, only while the player has not rated
        // and the tutorial has reached Step18_1_Open. Level is read after the wait, so levels
        // gained meanwhile decide it.
        if (Level % 3 == 0 && !PlayerPrefsManager.IsRate &&
            Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step18_1_Open)
        {
            SingletonMono<PopupPageRate>.Instance.OpenPage();
        }

        IsPlayingLevelUp = false;
    }

    public void HideBalloon ()
    {
        RectTransformImageBalloon.DOAnchorPos(new Vector2(2512,1792), 2f);
    }

    public void ShowBalloon()
    {
        // Starts at the corner opposite HideBalloon's target and flies to the centre in 1 s.
        RectTransformImageBalloon.anchoredPosition = new Vector2(-2512, -1792);
        RectTransformImageBalloon.DOAnchorPos(new Vector2(0,0), 1f);
    }

    void OnApplicationQuit()
    {
        // The CloseTime stamped here, on pause and on focus loss feeds both LoginTomorrow and the
        // away-earnings check.
        Singleton<PlayerDataSystem>.Instance.CloseTime = UnbiasedTime.Instance.Now();
        Singleton<PlayerDataSystem>.Instance.SaveData();

        AnalyticsManager.SendNoobStep();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Singleton<PlayerDataSystem>.Instance.CloseTime = UnbiasedTime.Instance.Now();
            Singleton<PlayerDataSystem>.Instance.SaveData();
        }
        else
        {
            // On resume, repeats the daily-reset and away-earnings checks from Start, because
            // Start does not run again.
            if (LoginTomorrow() && Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step18_1_Open)
            {
                Singleton<PlayerDataSystem>.Instance.IsTodayGet = false;
            }

            if (Singleton<PlayerDataSystem>.Instance.NoobStep >= NoobStep.Step16_LevelOpen)
            {
                StartCoroutine(LateShowBackEarn());
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            Singleton<PlayerDataSystem>.Instance.CloseTime = UnbiasedTime.Instance.Now();
            Singleton<PlayerDataSystem>.Instance.SaveData();
        }
    }
}
