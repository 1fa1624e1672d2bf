/*
 * Plays a car drive-by animation that opens PopupPageWildReleaseBack midway. ShowGetSeed shows the
 * backdrop and starts PlayCar, which slides the car in from x 5000 over 1 second, sounds the horn
 * at 0.3 seconds, pauses the car animator at 1 second while opening the other page, resumes at 1.5
 * seconds, drives to x -2500 over 2 seconds and hides this page at 3.5 seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageGetSeedNow : SingletonMono<PopupPageGetSeedNow>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private Image ImageFade = null;
    [SerializeField]
    private RectTransform RectTransformCar = null;
    [SerializeField]
    private Animator AnimatorCar = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;
    }

    /// <summary>
    /// 開啟此頁面
    /// </summary>
    public void ShowGetSeed()
    {
        RectTransformThisPage.anchoredPosition = Vector2.zero;
        ImageFade.gameObject.SetActive(true);
        ImageFade.DOFade(0.8f, 0.25f);
        IsOpen = true;
        StartCoroutine(PlayCar());
    }

    private IEnumerator PlayCar()
    {
        RectTransformCar.anchoredPosition = Vector2.right * 5000f;
        RectTransformCar.DOAnchorPos(Vector2.zero, 1f);

        yield return new WaitForSeconds(0.3f);
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.CarHorn);

        yield return new WaitForSeconds(0.7f);
        // Speed 0 freezes the car animation while it stands still; it is set back to 1 before the
        // car leaves.
        AnimatorCar.speed = 0;
        SingletonMono<PopupPageWildReleaseBack>.Instance.OpenPage();
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.PuzzleFind);

        yield return new WaitForSeconds(0.5f);
        AnimatorCar.speed = 1;
        RectTransformCar.DOAnchorPos(Vector2.right * -2500f, 2f);

        yield return new WaitForSeconds(2f);

        ImageFade.gameObject.SetActive(false);
        ImageFade.color = Color.clear;
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;

        IsOpen = false;
    }
}
