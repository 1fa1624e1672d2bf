/*
 * Shows a yes/no offer popup that slides down from 3000 units above the centre while a dark
 * overlay fades in. While it is open, the shop button and the left button group are hidden.
 * OpenPage stores the caller's callback. Each button press hands that callback true or false and
 * then calls ClosePage, which restores the hidden UI and clears IsOpen. PublicClick lets outside
 * code dismiss the popup as a No.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wild release offer popup; the caller's callback gets true for Yes and false for No before the
/// page closes.
/// </summary>
public class PopupPageWildRelease : SingletonMono<PopupPageWildRelease>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private GameObject GameObjectButtonNo = null;
    [SerializeField]
    private GameObject GameObjectButtonYes = null;
    [SerializeField]
    private GameObject GameObjectButtonShop = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// Held until the next click, and null means the answer goes nowhere. ClosePage does not clear
    /// it, so it stays until the next OpenPage replaces it.
    /// </summary>
    PopupAfterClickWildRelease PopupAfterClickWildReleaseEvent;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        AddClick(GameObjectButtonNo, ClickNo);
        AddClick(GameObjectButtonYes, ClickYes);

        // Parks the page off-screen above, at the same offset that ClosePage slides it back to.
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
    }

    /// <summary>
    /// 加入 click 事件
    /// </summary>
    /// <param name="gameObjectButton"></param>
    /// <param name="voidDelegate"></param>
    private void AddClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
    {
        EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
    }

    /// <summary>
    /// 開啟此頁面
    /// </summary>
    /// <param name="popupAfterClickWildRelease"></param>
    public void OpenPage(PopupAfterClickWildRelease popupAfterClickWildRelease = null)
    {
        PopupAfterClickWildReleaseEvent = popupAfterClickWildRelease;

        GameObjectButtonShop.SetActive(false);
        SingletonMono<GameUIButton>.Instance.HideLeftGroup();

        // The tutorial canvas is switched on only while NoobStep is still before
        // Finish_Living_First_Window. ClosePage makes the same check to switch it off again.
        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(true);
        }

        RunOpenPage();
        IsOpen = true;
    }

    /// <summary>
    /// 動畫開啟
    /// </summary>
    private void RunOpenPage()
    {
        ImageFade.gameObject.SetActive(true);
        // Over 0.25 s the overlay fades to 80% opacity while the page slides to the centre.
        ImageFade.DOFade(0.8f, 0.25f);
        RectTransformThisPage.DOAnchorPos(Vector2.zero, 0.25f);
    }

    /// <summary>
    /// 按下取消
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickNo(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (null != PopupAfterClickWildReleaseEvent)
        {
            PopupAfterClickWildReleaseEvent(false);
        }

        ClosePage();
    }

    /// <summary>
    /// 按下野放
    /// </summary>
    /// <param name="gameObjectClick"></param>
    private void ClickYes(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);

        if (null != PopupAfterClickWildReleaseEvent)
        {
            PopupAfterClickWildReleaseEvent(true);
        }

        ClosePage();
    }

    /// <summary>
    /// 公開給 Noob 用的按鈕事件
    /// </summary>
    public void PublicClick()
    {
        // Dismissing from outside counts as a No, so the callback gets false.
        ClickNo(null);
    }

    /// <summary>
    /// 動畫關閉
    /// </summary>
    private void ClosePage()
    {
        ImageFade.gameObject.SetActive(false);
        // Resetting the colour to clear makes the next DOFade start from transparent rather than
        // from 0.8.
        ImageFade.color = Color.clear;
        RectTransformThisPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);

        GameObjectButtonShop.SetActive(true);
        SingletonMono<GameUIButton>.Instance.ShowLeftGroup();

        if (Singleton<PlayerDataSystem>.Instance.NoobStep < NoobStepName.Finish_Living_First_Window)
        {
            SingletonMono<NoobSystem>.Instance.SwitchCanvas(false);
        }

        IsOpen = false;
    }
}
