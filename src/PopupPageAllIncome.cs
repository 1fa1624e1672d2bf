/*
 * Plays a fixed, timed income animation over a dimmed backdrop and then hides itself, with no
 * buttons to press. OpenPage snaps the page into place, fades the backdrop in and starts
 * PlayIncome, which drives the animator and the sound cues on a fixed schedule and then resets the
 * page. IsOpen stays true for that whole run of about 1.7 seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageAllIncome : SingletonMono<PopupPageAllIncome>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private Animator AnimatorIncome = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        // While closed the page rests 3000 units up; OpenPage and PlayIncome move it between there
        // and zero without tweening.
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
    }

    /// <summary>
    /// 開啟此頁面
    /// </summary>
    public void OpenPage()
    {
        RectTransformThisPage.anchoredPosition = Vector2.zero;
        ImageFade.gameObject.SetActive(true);
        ImageFade.DOFade(0.8f, 0.25f);
        IsOpen = true;
        StartCoroutine(PlayIncome());
    }

    private IEnumerator PlayIncome()
    {
        AnimatorIncome.Play("IncomeDrop");

        yield return new WaitForSeconds(0.05f);
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Drop);
        yield return new WaitForSeconds(0.1f);
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Drop);
        yield return new WaitForSeconds(0.1f);
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Drop);
        // The drop sounds fall at 0.05, 0.15 and 0.25 seconds, and this cue plays at 0.55 seconds.
        yield return new WaitForSeconds(0.3f);
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleFind);
        yield return new WaitForSeconds(1.15f);

        ImageFade.gameObject.SetActive(false);
        // Clearing the color makes the next DOFade start again from zero alpha.
        ImageFade.color = Color.clear;
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;

        IsOpen = false;
    }
}
