using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows which pages are open (they tell it in UIPage.OpenPage/ClosePage) and which popups are
/// open, and closes them for GameUIButton.
/// </summary>
public class UIPageManager : SingletonMono<UIPageManager>
{
    /// <summary>
    /// Open pages by class name, with the method that closes each.
    /// </summary>
    private Dictionary<string, Action> OpenPages = new Dictionary<string, Action>();

    /// <summary>
    /// 頁面開啟時登記
    /// </summary>
    public void AddOpenPage(string className, Action closePage)
    {
        OpenPages[className] = closePage;
    }

    /// <summary>
    /// 頁面關閉時移除
    /// </summary>
    public void RemoveOpenPage(string className)
    {
        OpenPages.Remove(className);
    }

    /// <summary>
    /// True while any page is open.
    /// </summary>
    public bool HavePageOpen()
    {
        return OpenPages.Count > 0;
    }

    /// <summary>
    /// Closes every open page except the one of the class named (string.Empty closes all).
    /// </summary>
    public void CloseAllPage(string exceptClassName)
    {
        foreach (KeyValuePair<string, Action> page in new List<KeyValuePair<string, Action>>(OpenPages))
        {
            if (page.Key != exceptClassName)
            {
                page.Value();
            }
        }
    }

    /// <summary>
    /// True while any popup with a PublicClick is open.
    /// </summary>
    public bool HavePopupOpen()
    {
        return SingletonMono<PopupPageBullhorn>.Instance.IsOpen
            || SingletonMono<PopupPageBackEarn>.Instance.IsOpen
            || SingletonMono<PopupPageCommon>.Instance.IsOpen
            || SingletonMono<PopupPageMonkey>.Instance.IsOpen
            || SingletonMono<PopupPageMonkeyAfter>.Instance.IsOpen
            || SingletonMono<PopupPageRate>.Instance.IsOpen
            || SingletonMono<PopupPageSeed>.Instance.IsOpen
            || SingletonMono<PopupPageWildRelease>.Instance.IsOpen
            || SingletonMono<PopupPageWildReleaseBack>.Instance.IsOpen;
    }

    /// <summary>
    /// Dismisses each open popup as its own No/OK button would.
    /// </summary>
    public void CloseAllPopup()
    {
        if (SingletonMono<PopupPageBullhorn>.Instance.IsOpen) SingletonMono<PopupPageBullhorn>.Instance.PublicClick();
        if (SingletonMono<PopupPageBackEarn>.Instance.IsOpen) SingletonMono<PopupPageBackEarn>.Instance.PublicClick();
        if (SingletonMono<PopupPageCommon>.Instance.IsOpen) SingletonMono<PopupPageCommon>.Instance.PublicClick();
        if (SingletonMono<PopupPageMonkey>.Instance.IsOpen) SingletonMono<PopupPageMonkey>.Instance.PublicClick();
        if (SingletonMono<PopupPageMonkeyAfter>.Instance.IsOpen) SingletonMono<PopupPageMonkeyAfter>.Instance.PublicClick();
        if (SingletonMono<PopupPageRate>.Instance.IsOpen) SingletonMono<PopupPageRate>.Instance.PublicClick();
        if (SingletonMono<PopupPageSeed>.Instance.IsOpen) SingletonMono<PopupPageSeed>.Instance.PublicClick();
        if (SingletonMono<PopupPageWildRelease>.Instance.IsOpen) SingletonMono<PopupPageWildRelease>.Instance.PublicClick();
        if (SingletonMono<PopupPageWildReleaseBack>.Instance.IsOpen) SingletonMono<PopupPageWildReleaseBack>.Instance.PublicClick();
    }
}
