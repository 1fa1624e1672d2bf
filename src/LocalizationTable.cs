/// <summary>
/// One text in the four languages.
/// </summary>
public struct LocalizationData
{
    public string EN;
    public string ZH_TW;
    public string ZH_CH;
    public string JP;
}

/// <summary>
/// Every text the game shows, by id (Resources/Table/LocalizationTable.json). Ids: 1000xxx
/// buttons, 2000xxx messages, 2100xxx tutorial, 3000xxx animal names, 4000xxx quest texts.
/// </summary>
public class LocalizationTable : SingletonTable<LocalizationTable, LocalizationData>
{
    /// <summary>
    /// The text in PlayerPrefsManager.NowLanguage.
    /// </summary>
    public string LocalizationText(int id)
    {
        LocalizationData data = TableData[id];

        switch (PlayerPrefsManager.NowLanguage)
        {
            case Language.ZH_TW:
                return data.ZH_TW;
            case Language.ZH_CH:
                return data.ZH_CH;
            case Language.JP:
                return data.JP;
            default:
                return data.EN;
        }
    }
}
