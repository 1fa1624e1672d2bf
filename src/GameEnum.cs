/// <summary>
/// Tutorial steps, numbered from 1 in the order NoobSystem walks them; the save keeps the number.
/// The later names are other names for the same steps.
/// </summary>
public enum NoobStepName
{
    Unlock_1st_Place = 1,
    Select_1st = 2,
    Collect_20_Moeny = 3,
    Add_5_Elephant = 4,
    Close_Add_Mode = 5,
    Unlock_2nd_Place = 6,
    Select_2nd = 7,
    Collect_1K_Money = 8,
    Buy_Elephant_Auto = 9,
    Close_ShopPage = 10,
    Use_Bullhorn = 11,
    Finish_Bullhorn = 12,
    Collect_100K_Money = 13,
    Use_Monkey = 14,
    Finish_Monkey = 15,
    Collect_21M_Money = 16,
    Do_Wild_Release = 17,
    Clear = 18,

    Finish_Living_First_Window = Clear,
    QuestComplete = Clear,
    Killer_Bee_1st = Clear,
    Finish_First_Feeding = Finish_Bullhorn,
    Finish_First_DoubleSpeedEarn = Finish_Monkey,
}

/// <summary>
/// Named tutorial steps that the main screen and the reminders test against.
/// </summary>
public static class NoobStep
{
    /// <summary>From here on the bullhorn prompt may show.</summary>
    public const NoobStepName Step11_Bullhorn = NoobStepName.Use_Bullhorn;
    /// <summary>From here on the away-earnings popup may open.</summary>
    public const NoobStepName Step16_LevelOpen = NoobStepName.Collect_21M_Money;
    /// <summary>The tutorial is over: daily award, rate popup and daily reminder.</summary>
    public const NoobStepName Step18_1_Open = NoobStepName.Clear;
}

/// <summary>
/// Languages of the localization table (one column each).
/// </summary>
public enum Language
{
    EN,
    ZH_TW,
    ZH_CH,
    JP,
}

/// <summary>
/// Music tracks, loaded by name from Music/. None (0) is no track, so the first PlayBGM always
/// plays.
/// </summary>
public enum BGMName
{
    None = 0,
    Common,
    Celebrate,
    Monkey,
    WildRelease,
}

/// <summary>
/// One-shot sounds, loaded by name from Music/.
/// </summary>
public enum SoundName
{
    Button,
    LevelUp,
    Drop,
    PuzzleFind,
    PuzzleGet,
    CarMove,
    CarHorn,
    NoobFinish,
    DailyGet,
}

/// <summary>
/// What a quest counts. QuestData.Type holds the value as a byte; the quest text id is
/// 4000000 + the value.
/// </summary>
public enum QuestType : byte
{
    WildRelease = 1,
    UnlockPlace = 2,
    AnimalCount = 3,
    TreeCount = 4,
    LeafCount = 5,
    Bullhorn = 6,
    Monkey = 7,
    Magazine = 8,
}

/// <summary>
/// Icon of PopupPageCommon; the value indexes its sprite array.
/// </summary>
public enum PopupPageCommonIconName
{
    Warning = 0,
}

/// <summary>
/// Screen shapes the tutorial pointer positions are tuned for.
/// </summary>
public enum DPI
{
    DPI_16_9,
    DPI_4_3,
    DPI_16_10,
    DPI_18_9,
}
