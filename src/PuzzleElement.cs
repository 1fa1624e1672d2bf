using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An animal card: icon, name, rank, and a "new" mark for a piece just found. Used by the album,
/// the animal choice and the puzzle popups.
/// </summary>
public class PuzzleElement : MonoBehaviour
{
    [SerializeField]
    private Image ImageIcon = null;
    [SerializeField]
    private Text TextName = null;
    [SerializeField]
    private Text TextRank = null;
    [SerializeField]
    private GameObject GameObjectNew = null;

    /// <summary>
    /// This card's own RectTransform.
    /// </summary>
    public RectTransform RectTransformThis
    {
        get
        {
            return (RectTransform)transform;
        }
    }

    /// <summary>
    /// Shows animal animalID; puzzleID names a newly found piece (string.Empty for none).
    /// </summary>
    public void SetData(int animalID, string puzzleID)
    {
        ImageIcon.sprite = AssetBundleManager.Icon(SingletonTable<AnimalTable, AnimalData>.Instance.IconName(animalID));
        TextName.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(SingletonTable<AnimalTable, AnimalData>.Instance.Name(animalID));
        TextRank.text = string.Format(SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2000060), Singleton<PlayerDataSystem>.Instance.AnimalNowRank(animalID).ToString());
        GameObjectNew.SetActive(!string.IsNullOrEmpty(puzzleID));
    }
}
