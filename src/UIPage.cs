using DG.Tweening;
using UnityEngine;

/// <summary>
/// Full-screen page: parked 3000 up while closed, slides to the centre when opened. Open pages are
/// known to UIPageManager.
/// </summary>
public class UIPage<T> : MonoBehaviour where T : UIPage<T>
{
    private static T instance;

    /// <summary>
    /// The page of this type; subclasses set it in Awake, otherwise the scene's one is found.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    [SerializeField]
    protected RectTransform RectTransformPage;
    [SerializeField]
    protected GameObject GameObjectButtonClose;

    public bool IsOpenPage;

    /// <summary>
    /// 加入 click 事件
    /// </summary>
    protected void AddOnClick(GameObject gameObjectButton, EventTriggerListener.VoidDelegate voidDelegate)
    {
        EventTriggerListener.Get(gameObjectButton).onClick += voidDelegate;
    }

    /// <summary>
    /// 關閉按鈕: button sound, then ClosePage.
    /// </summary>
    protected void DoClose(GameObject gameObjectClick)
    {
        SingletonMono<MusicManager>.Instance.PlaySound(SoundName.Button);
        ClosePage();
    }

    /// <summary>
    /// 開啟頁面
    /// </summary>
    public virtual void OpenPage()
    {
        RectTransformPage.DOKill();
        RectTransformPage.DOAnchorPos(Vector2.zero, 0.25f);
        IsOpenPage = true;
        SingletonMono<UIPageManager>.Instance.AddOpenPage(GetType().Name, ClosePage);
    }

    /// <summary>
    /// 關閉頁面
    /// </summary>
    public virtual void ClosePage()
    {
        RectTransformPage.DOKill();
        RectTransformPage.DOAnchorPos(Vector2.up * 3000f, 0.25f);
        IsOpenPage = false;
        SingletonMono<UIPageManager>.Instance.RemoveOpenPage(GetType().Name);
    }
}
