/*
 * Plays a short reward effect: a spawn area pops in, ten FlyIcon objects fly out one by one with a
 * sound each, and the area shrinks away before the page hides. OpenPage resets the area's scale,
 * shows the backdrop and starts WaitAnimate, which runs the whole sequence of about 2.2 seconds
 * and clears IsOpen at its end.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupPageDaimondAdd : SingletonMono<PopupPageDaimondAdd>
{
    [SerializeField]
    private RectTransform RectTransformThisPage = null;
    [SerializeField]
    private RectTransform RectTransformSpawnRect = null;
    [SerializeField]
    private Image ImageFade = null;

    public bool IsOpen { get; private set; } = false;

    /// <summary>
    /// 腳本開始，初始化功能
    /// </summary>
    private void Start()
    {

    }

    /// <summary>
    /// 開啟此頁面
    /// </summary>
    public void OpenPage()
    {
        RectTransformSpawnRect.localScale = Vector3.zero;
        IsOpen = true;
        ImageFade.gameObject.SetActive(true);
        ImageFade.DOFade(0.8f, 0.25f);
        RectTransformThisPage.anchoredPosition = Vector2.zero;
        StartCoroutine(WaitAnimate());
    }

    private IEnumerator WaitAnimate()
    {
        // The area grows to 1.2 and settles back to 1, each step taking 0.1 seconds.
        RectTransformSpawnRect.DOScale(Vector3.one * 1.2f, 0.1f);
        yield return new WaitForSeconds(0.1f);
        RectTransformSpawnRect.DOScale(Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < 10; i++)
        {
            Vector3 Pos = RectTransformSpawnRect.position;
            GameObject FlyIconObject = Instantiate(AssetBundleManager.Prefab("FlyIcon"));
            FlyIcon flyIcon = FlyIconObject.GetComponent<FlyIcon>();
            // Each icon starts at a random offset of up to 3 world units on x and y around the
            // spawn area.
            flyIcon.FlyDaimond(new Vector2(Pos.x + Random.Range(-3f, 3f), Pos.y + Random.Range(-3f, 3f)));
            SingletonMono<MusicManager>.Instance.PlaySound(SoundName.DailyGet);
            yield return new WaitForSeconds(0.1f);
        }

        RectTransformSpawnRect.DOScale(Vector3.zero, 1);
        yield return new WaitForSeconds(1);

        ImageFade.gameObject.SetActive(false);
        ImageFade.color = Color.clear;
        RectTransformThisPage.anchoredPosition = Vector2.up * 3000f;

        IsOpen = false;
    }
}
