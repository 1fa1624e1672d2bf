/*
 * Runs a step-by-step tutorial driven by the NoobStep value held in PlayerDataSystem. Update reads
 * that step every frame, reveals the UI the step allows, shows its prompt text and tests its goal.
 * Public hooks called from elsewhere complete the steps that end when an item is used or a page is
 * closed. Completing a step always increments NoobStep first and then starts RunTipsMove, which
 * plays the award and the panel animation and then places the pointing hand and click mask for the
 * new step through SwitchImageTipsPos. At Clear, everything is revealed and the object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class NoobSystem : SingletonMono<NoobSystem> {

    [SerializeField] RectTransform RectTransformTips;                 // 動畫背板
    [SerializeField] Image ImageTipsBack;                             // 教學圖片 # 用於教學轉場動畫

    [SerializeField] TextLocalization TextLocalizationNowStep;        // 當前教學 語系化
         
    [SerializeField] GameObject GameObjectLeftButtonGroup;            // 左邊 按鈕組
    [SerializeField] GameObject GameObjectRightButtonGroup;           // 右邊 按鈕組
    [SerializeField] GameObject GameObjectButtonDaimond;              // 右邊 鑽石
    [SerializeField] GameObject GameObjectButtonSeed;                 // 右邊 種子
    [SerializeField] GameObject ButtonQuest;                          // 右邊 任務
    [SerializeField] GameObject ButtonDaily;                          // 右邊 每日教學

    [SerializeField] GameObject GameObjectMonkey;                     // 場景上方 小猴

    [SerializeField] GameObject GameObjectTipsInfoGroup;              // 教學資訊

    [SerializeField] GameObject GameObjectNotClick;                   // 教學遮蔽
    [SerializeField] Image ImageBullhorn;                             // 加成喇叭
    [SerializeField] Image ImageMonkey;                               // 加成小猴

    [SerializeField] RectTransform RectTransformTipsHand;             // 教學時 手
    [SerializeField] RectTransform RectTransformTipsMask;             // 教學時 圓形遮蔽 #用於放大按鈕


    [SerializeField] Canvas CanvasThis;                               // 畫布 --> 避免浮動視窗擋住對話

    [SerializeField] GameObject GameObjectBlock;                      // 所有按鈕封鎖

    [SerializeField] RectTransform RectTransformImageMoney;           // 教學金額動畫
    [SerializeField] Text TextAddMoney;                               // 教學金額動畫

    /// <summary>
    /// True while RunTipsMove plays the completion animation. Update already runs the new step
    /// during that time, and this flag keeps SetLocalizationText from replacing the finished step's
    /// text until the panel is reset.
    /// </summary>
    bool IsRunMove;

    /// <summary>
    /// Every UI group starts hidden and both boost images ignore clicks. Update then turns on only
    /// what the stored step allows, so a tutorial that resumes mid-way shows just the unlocked
    /// parts.
    /// </summary>
    void Start() {

        GameObjectLeftButtonGroup.SetActive(false);
        GameObjectRightButtonGroup.SetActive(false);
        GameObjectButtonDaimond.SetActive(false);
        GameObjectButtonSeed.SetActive(false);
        ButtonQuest.SetActive(false);
        ButtonDaily.SetActive(false);
        GameObjectMonkey.SetActive(false);
        GameObjectTipsInfoGroup.SetActive(false);

        ImageBullhorn.raycastTarget = false;
        ImageMonkey.raycastTarget = false;

        // A stored Select_1st or Select_2nd is moved to the matching unlock step, so the prompt
        // for that step is shown again.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Select_1st) {

            Singleton<PlayerDataSystem>.Instance.NoobStep = NoobStepName.Unlock_1st_Place;
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Select_2nd) {

            Singleton<PlayerDataSystem>.Instance.NoobStep = NoobStepName.Unlock_2nd_Place;
        }

        // These steps are completed by CheckClosePage, AddStepBullhorn or AddStepMokey. On load
        // they are passed over by incrementing once past them.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_Add_Mode) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_ShopPage) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Bullhorn) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;
        }

        // Only an unfinished tutorial plays the intro. At Clear, Update reveals everything and
        // destroys this object instead.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Clear) {

            StartCoroutine(AwakeTipsMove());
        }
    }

    /// <summary>
    /// Intro for the current step: it parks the panel 100 units above its rest position, waits one
    /// second and then slides it in over 0.25 s. Once the panel lands, BackWaitToClear fades its
    /// background.
    /// </summary>
    IEnumerator AwakeTipsMove() {

        // The all-button block stays off when the step is Do_Wild_Release.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Do_Wild_Release) {

            GameObjectBlock.SetActive(true);
        }

        RectTransformTips.anchoredPosition = Vector2.up * 100;

        yield return new WaitForSeconds(1);


        // The tween runs on its own, and the following lines run at once, so the hand and mask are
        // placed while the panel is still sliding.
        RectTransformTips.DOAnchorPos(Vector2.zero, 0.25f).OnComplete(() => {
            StartCoroutine(BackWaitToClear());
        });

        SwitchImageTipsPos();

        // Update does not reveal the left group during Add_5_Elephant or the right group during
        // Buy_Elephant_Auto, so these reveals happen only here and in RunTipsMove.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Add_5_Elephant) {

            ActiveLeftButtonGroup();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Buy_Elephant_Auto) {

            ActiveRightButtonGroup();
        }

        // The info group appears one second after the slide starts; Update hides it at every other
        // step.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Collect_1K_Money) {

            yield return new WaitForSeconds(1);
            ActiveGameObjectTipsInfoGroup();
        }
    }

    /// <summary>
    /// Per-frame step driver. Each case reveals the UI unlocked so far, sets the prompt text and,
    /// for steps with a measurable goal, calls a Check method that advances the step once the goal
    /// is met. Use_Bullhorn, Use_Monkey and Do_Wild_Release have no check here and wait for the
    /// public AddStep methods. Steps with no case, such as Finish_Bullhorn, leave the screen as it
    /// was.
    /// </summary>
    void Update() {

        switch (Singleton<PlayerDataSystem>.Instance.NoobStep) {

            case NoobStepName.Unlock_1st_Place:

                SetLocalizationText(2100001);
                break;
            // No text is set, so the previous prompt stays on screen until slot 0 of
            // ZooGroup.AnimalObjects is filled.
            case NoobStepName.Select_1st:

                CheckPlace(0);
                break;
            case NoobStepName.Collect_20_Moeny:

                SetLocalizationText(2100002);

                CheckMoney(20);

                break;
            case NoobStepName.Add_5_Elephant:

                SetLocalizationText(2100003);

                // The step completes once slot 0 holds an object whose Count is at least 6. A
                // Count of 5 keeps it waiting.
                CheckAnimalCount(0, 6);

                break;
            case NoobStepName.Unlock_2nd_Place:

                ActiveLeftButtonGroup();
                SetLocalizationText(2100004);

                // Also places the hand and mask once Money reaches 60; this is checked again every
                // frame.
                Step4CheckMoney();

                break;
            case NoobStepName.Select_2nd:

                ActiveLeftButtonGroup();

                CheckPlace(1);
                break;
            case NoobStepName.Collect_1K_Money:

                ActiveLeftButtonGroup();
                SetLocalizationText(2100005);

                CheckMoney(1000);

                break;
            case NoobStepName.Buy_Elephant_Auto:

                ActiveLeftButtonGroup();
                ActiveButtonDaimond();
                SetLocalizationText(2100006);

                CheckMoneyBuy(1000001);

                break;
            case NoobStepName.Use_Bullhorn:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
                ActiveButtonDaimond();
                // From this step on, the bullhorn image accepts clicks again after Start turned
                // that off.
                ImageBullhorn.raycastTarget = true;
                SetLocalizationText(2100007);

                break;

            case NoobStepName.Collect_100K_Money:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
                ActiveButtonDaimond();
                ImageBullhorn.raycastTarget = true;
                SetLocalizationText(2100008);

                CheckMoney(100000);

                break;
            case NoobStepName.Use_Monkey:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
                ActiveMonkey();
                ActiveButtonDaimond();
                ImageBullhorn.raycastTarget = true;
                ImageMonkey.raycastTarget = true;
                SetLocalizationText(2100009);

                break;
            case NoobStepName.Collect_21M_Money:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
                ActiveButtonDaimond();
                ActiveMonkey();
                ImageBullhorn.raycastTarget = true;
                ImageMonkey.raycastTarget = true;
                SetLocalizationText(2100010);

                CheckMoney(21000000);

                break;

            case NoobStepName.Do_Wild_Release:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
               
                ActiveMonkey();
                ActiveButtonDaimond();
                ImageBullhorn.raycastTarget = true;
                ImageMonkey.raycastTarget = true;
                SetLocalizationText(2100011);
                break;

            // Final state: every button is revealed, the block is lifted and this object is
            // destroyed, so Update stops running.
            case NoobStepName.Clear:

                ActiveLeftButtonGroup();
                ActiveRightButtonGroup();
                ActiveButtonQuest();
                ActiveButtonDaily();
                
                ActiveMonkey();
                ActiveButtonDaimond();
                ActiveButtonSeed();
                ImageBullhorn.raycastTarget = true;
                ImageMonkey.raycastTarget = true;
                GameObjectBlock.SetActive(false);

                Destroy(gameObject);
                break;
        }

        // The info group shown during Collect_1K_Money is hidden as soon as the step changes.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Collect_1K_Money) {

            InActiveGameObjectTipsInfoGroup();
        }

        // During Do_Wild_Release, the hand and mask are hidden whenever a page, a popup or the
        // add-count view is showing.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Do_Wild_Release) {

            if (SingletonMono<UIPageManager>.Instance.HavePageOpen() || SingletonMono<UIPageManager>.Instance.HavePopupOpen() || SingletonMono<GameUIButton>.Instance.IsShowAddCount) {

                FalseTips();
            }
        }
    }

    /// <summary>
    /// 設定教學文字
    /// </summary>
    void SetLocalizationText(int id) {

        // Skipped while the completion animation runs, so the finished step's text stays until the
        // panel has been reset.
        if (!IsRunMove) {

            TextLocalizationNowStep.SetLocalization(id);
        }
    }

    /// <summary>
    /// 教學 + 檢查場地
    /// </summary>
    void CheckPlace(int index) {

        // The step completes once slot index of ZooGroup.AnimalObjects is non-null. The step is
        // incremented before RunTipsMove starts, so the sound, award and hand placement all see
        // the new step.
        if (SingletonMono<ZooGroup>.Instance.AnimalObjects[index] != null) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    /// <summary>
    /// The comparison is inclusive: with target 20, Money of exactly 20 completes the step.
    /// </summary>
    void CheckMoney(int target) {

        if (Singleton<PlayerDataSystem>.Instance.Money >= target) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    void CheckAnimalCount(int index, int target) {

        // The null test comes first, so an empty slot fails the check without reading Count.
        if(SingletonMono<ZooGroup>.Instance.AnimalObjects[index] != null &&  SingletonMono<ZooGroup>.Instance.AnimalObjects[index].Count >= target) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    void CheckMoneyBuy(int id) {

        // The step completes once the given id appears in the list returned by
        // GetShopMoneyBuyList.
        if (Singleton<PlayerDataSystem>.Instance.GetShopMoneyBuyList().Contains(id)) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    /// <summary>
    /// Public hook that completes Finish_Bullhorn. Any other step is ignored, so repeated calls
    /// advance at most once.
    /// </summary>
    public void AddStepBullhorn() {

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Bullhorn) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    /// <summary>
    /// Same pattern as AddStepBullhorn, for Finish_Monkey.
    /// </summary>
    public void AddStepMokey() {

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }


    /// <summary>
    /// Public hook for a page being closed. It advances only from Close_Add_Mode, Close_ShopPage,
    /// Finish_Bullhorn or Finish_Monkey, so the two Finish steps can complete either here or
    /// through their own hooks, whichever comes first.
    /// </summary>
    public void CheckClosePage() {

        if(Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_Add_Mode || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_ShopPage || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Bullhorn || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            FalseTips();

            StartCoroutine(RunTipsMove());
        }
    }

    /// <summary>
    /// Holds the all-button block for up to 30 polls of 0.1 s, about 3 s, while NoobStep stays
    /// Use_Monkey. The step is tested before and after each wait. If the step changes, the block is
    /// lifted and nothing is shown. Otherwise the hand and mask are placed for Use_Monkey after the
    /// wait.
    /// </summary>
    IEnumerator WaitMonkeyShow() {

        GameObjectBlock.SetActive(true);

        for (int i = 0; i < 30; i++) {

            if(Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Use_Monkey) {

                GameObjectBlock.SetActive(false);

                yield break;
            }

            yield return new WaitForSeconds(0.1f);

            if (Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Use_Monkey) {

                GameObjectBlock.SetActive(false);

                yield break;
            }
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Use_Monkey) {

            GameObjectBlock.SetActive(false);

            yield break;
        }

        // The block is lifted on every exit path, including this normal one.
        GameObjectBlock.SetActive(false);

        SetTipsHandPos(new Vector2(-450, 180));
        SetTipsMask(new Vector2(-590, 240));
    }

    /// <summary>
    /// Completes Do_Wild_Release without RunTipsMove, so there is no sound, award or panel
    /// animation; the new step's hand state is applied directly.
    /// </summary>
    public void AddStepWildRelease() {

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Do_Wild_Release) {

            Singleton<PlayerDataSystem>.Instance.NoobStep++;

            SwitchImageTipsPos();
        }
    }

    /// <summary>
    /// 檢查金額是否足夠，接著播放教學動畫
    /// </summary>
    void Step4CheckMoney() {

        // This runs every frame during Unlock_2nd_Place. The hand and mask therefore appear on the
        // first frame with Money at least 60 and no page or popup open.
        if(Singleton<PlayerDataSystem>.Instance.Money >= 60 && !SingletonMono<UIPageManager>.Instance.HavePageOpen() && !SingletonMono<UIPageManager>.Instance.HavePopupOpen()) {

            SetTipsHandPos(new Vector2(360, -300));
            SetTipsMask(new Vector2(220, -220));
        }
    }

    /// <summary>
    /// Completion sequence, started right after NoobStep was incremented, so every step test here
    /// refers to the new step. Timeline: the background turns green and the award plays; after 1 s
    /// the panel shrinks over 0.25 s; at 1.5 s the panel is reset above its rest position. It then
    /// slides back in, and 0.2 s later the hand and mask are placed for the new step.
    /// </summary>
    IEnumerator RunTipsMove() {

        IsRunMove = true;

        // The block stays off when the new step is Do_Wild_Release.
        if(Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Do_Wild_Release) {

            GameObjectBlock.SetActive(true);
        }

        // No completion sound plays when the new step is Unlock_2nd_Place or Use_Bullhorn.
        if(Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Unlock_2nd_Place && Singleton<PlayerDataSystem>.Instance.NoobStep != NoobStepName.Use_Bullhorn) {
            SingletonMono<MusicManager>.Instance.PlaySound(SoundName.NoobFinish);
        }

        OtherAward();

        // Assigning an opaque color also restores the alpha that BackWaitToClear faded to zero.
        ImageTipsBack.color = Color.green;

        yield return new WaitForSeconds(1.0f);

        RectTransformTips.DOScale(Vector3.zero, 0.25f);

        yield return new WaitForSeconds(0.5f);

        // Everything returns to the off-screen start state, so the next slide-in starts from the
        // same place; the money image also goes back to its start.
        IsRunMove = false;
        ImageTipsBack.color = Color.white;
        RectTransformTips.localScale = Vector3.one;
        RectTransformTips.anchoredPosition = Vector2.up * 100;
        RectTransformImageMoney.anchoredPosition = new Vector2(-90, 150);


        // For these steps the panel stays above its rest position: only the hand and mask are
        // handled and the coroutine ends, so no new prompt slides in until the next completion.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_Add_Mode || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Close_ShopPage || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Bullhorn || Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Finish_Monkey) {

            SwitchImageTipsPos();

            yield break;
        }

        RectTransformTips.DOAnchorPos(Vector2.zero, 0.25f).OnComplete(() => {
            StartCoroutine(BackWaitToClear());
        });

        yield return new WaitForSeconds(0.2f);

        SwitchImageTipsPos();

        if(Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Add_5_Elephant) {

            ActiveLeftButtonGroup();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Buy_Elephant_Auto) {

            ActiveRightButtonGroup();
        }

        if (Singleton<PlayerDataSystem>.Instance.NoobStep == NoobStepName.Collect_1K_Money) {

            yield return new WaitForSeconds(1);
            ActiveGameObjectTipsInfoGroup();
        }
    }

    /// <summary>
    /// Fades the tips background to transparent one second after the panel lands.
    /// </summary>
    IEnumerator BackWaitToClear() {

        yield return new WaitForSeconds(1);

        ImageTipsBack.DOFade(0, 1.0f);
    }

    /// <summary>
    /// Awards money by NoobStep, which callers have already incremented, so the case matched is the
    /// step just entered, not the one completed. For example, entering Collect_1K_Money adds 500 to
    /// GameMainSystem.Money, writes "+" and the formatted 500 into TextAddMoney, and slides the
    /// money image from y = 150 to y = -110 over 0.5 s. Steps without a case give nothing.
    /// </summary>
    void OtherAward() {

        RectTransformImageMoney.anchoredPosition = new Vector2(-90, 150);

        switch (Singleton<PlayerDataSystem>.Instance.NoobStep) {

            case NoobStepName.Collect_20_Moeny:

                SingletonMono<GameMainSystem>.Instance.Money += 10;

                TextAddMoney.text = "+" + GameStringSystem.BigNumberString(new BigNumber.StdBigNumber(10));
                RectTransformImageMoney.DOAnchorPos(new Vector2(-90, -110), 0.5f);

                break;

            case NoobStepName.Collect_1K_Money:

                SingletonMono<GameMainSystem>.Instance.Money += 500;

                TextAddMoney.text =  "+" + GameStringSystem.BigNumberString(new BigNumber.StdBigNumber(500));
                RectTransformImageMoney.DOAnchorPos(new Vector2(-90, -110), 0.5f);

                break;

            case NoobStepName.Collect_100K_Money:

                SingletonMono<GameMainSystem>.Instance.Money += 50000;

                TextAddMoney.text = "+" + GameStringSystem.BigNumberString(new BigNumber.StdBigNumber(50000));
                RectTransformImageMoney.DOAnchorPos(new Vector2(-90, -110), 0.5f);

                break;

            case NoobStepName.Collect_21M_Money:

                SingletonMono<GameMainSystem>.Instance.Money += 10000000;

                TextAddMoney.text =  "+" + GameStringSystem.BigNumberString(new BigNumber.StdBigNumber(10000000));
                RectTransformImageMoney.DOAnchorPos(new Vector2(-90, -110), 0.5f);

                break;
        }
    }

    /// <summary>
    /// These Active helpers call SetActive only when the object is inactive, so Update can call
    /// them every frame without repeated activation.
    /// </summary>
    void ActiveLeftButtonGroup() {

        if (!GameObjectLeftButtonGroup.activeSelf) {

            GameObjectLeftButtonGroup.SetActive(true);
        }
    }

    void ActiveRightButtonGroup() {

        if (!GameObjectRightButtonGroup.activeSelf) {

            GameObjectRightButtonGroup.SetActive(true);
        }
    }

    void ActiveButtonQuest() {

        if (!ButtonQuest.activeSelf) {

            ButtonQuest.SetActive(true);
        }
    }

    void ActiveButtonDaily() {

        if (!ButtonDaily.activeSelf) {

            ButtonDaily.SetActive(true);
        }
    }

    void ActiveMonkey() {

        if (!GameObjectMonkey.activeSelf) {

            GameObjectMonkey.SetActive(true);
        }
    }

    void ActiveButtonDaimond() {

        if (!GameObjectButtonDaimond.activeSelf) {

            GameObjectButtonDaimond.SetActive(true);
        }
    }

    void ActiveButtonSeed() {

        if (!GameObjectButtonSeed.activeSelf) {

            GameObjectButtonSeed.SetActive(true);
        }
    }

    void ActiveGameObjectTipsInfoGroup() {

        if (!GameObjectTipsInfoGroup.activeSelf) {

            GameObjectTipsInfoGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Counterpart that hides the info group only when it is showing.
    /// </summary>
    void InActiveGameObjectTipsInfoGroup() {

        if (GameObjectTipsInfoGroup.activeSelf) {

            GameObjectTipsInfoGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Lifts the block, then places the hand and mask for the current step. Positions are anchored
    /// UI coordinates chosen by DpiSystem.NowDPI, and the final else covers every other ratio.
    /// Several steps hide both: Unlock_2nd_Place (its hand comes later from Step4CheckMoney), the
    /// Collect steps other than Collect_20_Moeny, the Finish steps, Do_Wild_Release and Clear.
    /// Use_Monkey hands placement to WaitMonkeyShow.
    /// </summary>
    void SwitchImageTipsPos() {

        GameObjectBlock.SetActive(false);

        switch (Singleton<PlayerDataSystem>.Instance.NoobStep) {

            case NoobStepName.Unlock_1st_Place:

                SetTipsHandPos(new Vector2(-105, -300));
                SetTipsMask(new Vector2(-245, -220));

                break;
            case NoobStepName.Collect_20_Moeny:

                SetTipsHandPos(new Vector2(-105, -300));

                // Only the hand is shown for this step; the mask is hidden without touching
                // GameObjectNotClick.
                RectTransformTipsMask.gameObject.SetActive(false);

                break;
            case NoobStepName.Add_5_Elephant:

                if (DpiSystem.NowDPI == DPI.DPI_4_3) {

                    SetTipsHandPos(new Vector2(-750, -780));
                    SetTipsMask(new Vector2(-880, -600));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_16_10) {

                    SetTipsHandPos(new Vector2(-700, -550));
                    SetTipsMask(new Vector2(-840, -450));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_18_9) {

                    SetTipsHandPos(new Vector2(-850, -480));
                    SetTipsMask(new Vector2(-950, -400));
                }
                else {

                    SetTipsHandPos(new Vector2(-700, -480));
                    SetTipsMask(new Vector2(-840, -400));
                }

                break;
            // Uses the same positions as Add_5_Elephant for each ratio.
            case NoobStepName.Close_Add_Mode:

                if (DpiSystem.NowDPI == DPI.DPI_4_3) {

                    SetTipsHandPos(new Vector2(-750, -780));
                    SetTipsMask(new Vector2(-880, -600));
                } else if (DpiSystem.NowDPI == DPI.DPI_16_10) {

                    SetTipsHandPos(new Vector2(-700, -550));
                    SetTipsMask(new Vector2(-840, -450));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_18_9) {

                    SetTipsHandPos(new Vector2(-850, -480));
                    SetTipsMask(new Vector2(-950, -400));
                }
                else {

                    SetTipsHandPos(new Vector2(-700, -480));
                    SetTipsMask(new Vector2(-840, -400));
                }

                break;
            case NoobStepName.Unlock_2nd_Place:

                FalseTips();
                break;
            case NoobStepName.Collect_1K_Money:

                FalseTips();
                break;
            case NoobStepName.Buy_Elephant_Auto:

                if (DpiSystem.NowDPI == DPI.DPI_4_3) {

                    SetTipsHandPos(new Vector2(1000, -750));
                    SetTipsMask(new Vector2(900, -650));
                } else if (DpiSystem.NowDPI == DPI.DPI_16_10) {

                    SetTipsHandPos(new Vector2(930, -550));
                    SetTipsMask(new Vector2(815, -450));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_18_9) {

                    SetTipsHandPos(new Vector2(1100, -480));
                    SetTipsMask(new Vector2(975, -400));
                }
                else {

                    SetTipsHandPos(new Vector2(930, -480));
                    SetTipsMask(new Vector2(815, -400));
                }

                break;

            case NoobStepName.Close_ShopPage:

                if (DpiSystem.NowDPI == DPI.DPI_4_3) {

                    SetTipsHandPos(new Vector2(-850, -760));
                    SetTipsMask(new Vector2(-950, -700));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_16_10) {

                    SetTipsHandPos(new Vector2(-790, -600));
                    SetTipsMask(new Vector2(-875, -500));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_18_9) {

                    SetTipsHandPos(new Vector2(-900, -550));
                    SetTipsMask(new Vector2(-975, -425));
                }
                else {

                    SetTipsHandPos(new Vector2(-750, -500));
                    SetTipsMask(new Vector2(-875, -425));
                }

                break;
            case NoobStepName.Use_Bullhorn:


                // There is no DPI_16_10 branch here, so that ratio falls to the final else.
                if (DpiSystem.NowDPI == DPI.DPI_4_3) {

                    SetTipsHandPos(new Vector2(700, 400));
                    SetTipsMask(new Vector2(570, 500));
                }
                else if (DpiSystem.NowDPI == DPI.DPI_18_9) {

                    SetTipsHandPos(new Vector2(750, 200));
                    SetTipsMask(new Vector2(650, 280));
                }
                else {

                    SetTipsHandPos(new Vector2(610, 200));
                    SetTipsMask(new Vector2(515, 280));
                }

                break;

            case NoobStepName.Finish_Bullhorn:

                FalseTips();
                break;
            case NoobStepName.Collect_100K_Money:

                FalseTips();
                break;
            case NoobStepName.Use_Monkey:

                StartCoroutine(WaitMonkeyShow());
                break;
            case NoobStepName.Finish_Monkey:

                FalseTips();
                break;
            case NoobStepName.Collect_21M_Money:

                FalseTips();
                break;

            case NoobStepName.Do_Wild_Release:

                FalseTips();
                break;

            case NoobStepName.Clear:

                FalseTips();
                break;
        }
    }

    /// <summary>
    /// Hides the hand, the mask and the overlay that SetTipsMask turned on. GameObjectBlock is
    /// separate and is left as it is.
    /// </summary>
    public void FalseTips() {

        RectTransformTipsHand.gameObject.SetActive(false);
        RectTransformTipsMask.gameObject.SetActive(false);

        GameObjectNotClick.SetActive(false);
    }

    public void SetTipsHandPos(Vector2 pos) {

        RectTransformTipsHand.gameObject.SetActive(true);
        RectTransformTipsHand.anchoredPosition = pos;
    }

    /// <summary>
    /// The default size of 2 gives a local scale of (2, 2, 2). Showing the mask also turns on
    /// GameObjectNotClick, and FalseTips turns both off together.
    /// </summary>
    public void SetTipsMask(Vector2 pos, float size = 2) {

        RectTransformTipsMask.gameObject.SetActive(true);
        RectTransformTipsMask.anchoredPosition = pos;
        RectTransformTipsMask.localScale = Vector3.one * size;
        GameObjectNotClick.SetActive(true);
    }

    /// <summary>
    /// ActiveBlock and InactiveBlock let other systems toggle the all-button block.
    /// SwitchImageTipsPos and WaitMonkeyShow also lift it.
    /// </summary>
    public void ActiveBlock() {

        GameObjectBlock.SetActive(true);
    }

    public void InactiveBlock() {

        GameObjectBlock.SetActive(false);
    }

    /// <summary>
    /// Reports whether the circular mask is showing, from the active state of its object.
    /// </summary>
    public bool IsShowMask() {

        return RectTransformTipsMask.gameObject.activeSelf;
    }

    public bool IsShowBlock() {

        return GameObjectBlock.activeSelf;
    }

    /// <summary>
    /// Toggles this canvas's sorting override, the switch described on CanvasThis.
    /// </summary>
    public void SwitchCanvas(bool isOverride) {

        CanvasThis.overrideSorting = isOverride;
    }
}
