using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Text beside it from the localization table.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextLocalization : MonoBehaviour
{
    /// <summary>
    /// Shows text id in the current language.
    /// </summary>
    public void SetLocalization(int id)
    {
        GetComponent<Text>().text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(id);
    }
}
