using DG.Tweening;
using UnityEngine;

/// <summary>
/// A flying gem of the gem animation.
/// </summary>
public class FlyIcon : MonoBehaviour
{
    /// <summary>
    /// Flies to pos, then to the diamond counter, then is gone.
    /// </summary>
    public void FlyDaimond(Vector2 pos)
    {
        transform.SetParent(SingletonMono<GameMainSystem>.Instance.RectTransformCanvasGameUI, false);

        transform.DOMove(pos, 0.3f).OnComplete(() =>
        {
            transform.DOMove(SingletonMono<GameMainSystem>.Instance.RectTransformImageDaimondIcon.position, 0.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }
}
