using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 禮物箱提示: tells that a box was added, and its button opens one box for a puzzle piece.
/// </summary>
public class TipsSystem : SingletonMono<TipsSystem>
{
    /// <summary>
    /// 按鈕 - 開啟禮物箱
    /// </summary>
    [SerializeField]
    private GameObject GameObjectButtonBox;
    /// <summary>
    /// 提示文字 - 獲得禮物箱
    /// </summary>
    [SerializeField]
    private Text TextTipsBox;

    void Start()
    {
        EventTriggerListener.Get(GameObjectButtonBox).onClick += ClickBox;

        TextTipsBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// 顯示獲得禮物箱: the tip pops up for two seconds.
    /// </summary>
    public void AddTipsBox()
    {
        StopAllCoroutines();
        StartCoroutine(ShowTipsBox());
    }

    private IEnumerator ShowTipsBox()
    {
        TextTipsBox.text = SingletonTable<LocalizationTable, LocalizationData>.Instance.LocalizationText(2200002);
        TextTipsBox.gameObject.SetActive(true);
        TextTipsBox.transform.localScale = Vector3.zero;
        TextTipsBox.transform.DOScale(Vector3.one, 0.25f);

        yield return new WaitForSeconds(2f);

        TextTipsBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// 開啟禮物箱: one box gives one puzzle piece.
    /// </summary>
    private void ClickBox(GameObject gameObjectClick)
    {
        if (Singleton<PlayerDataSystem>.Instance.Box <= 0)
        {
            return;
        }

        if (SingletonMono<PopupPagePuzzle>.Instance.IsOpen)
        {
            return;
        }

        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        Singleton<PlayerDataSystem>.Instance.Box--;
        Singleton<PlayerDataSystem>.Instance.AddPuzzle(PuzzleSystem.PuzzleLotteryReturn());
    }
}
