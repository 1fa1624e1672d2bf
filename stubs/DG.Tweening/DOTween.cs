// Replacement for DOTween: the list of running tweens, advanced once a frame by the stand-in
// engine (EngineHooks.AfterUpdate) and cleared when the engine resets.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHooks.AfterUpdate += Update;
            EngineHooks.OnReset += () => tweens.Clear();
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Stops the target's tweens without completing them.</summary>
        internal static int Kill(Object target)
        {
            return tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        private static void Update(float deltaTime)
        {
            // A snapshot: callbacks may start or kill tweens while the list is walked.
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.apply == null)
                {
                    tween.apply = tween.startup();
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed >= tween.duration - 1e-6)
                {
                    tweens.Remove(tween);
                    tween.apply(1f);
                    tween.onComplete?.Invoke();
                }
                else
                {
                    tween.apply((float)(tween.elapsed / tween.duration));
                }
            }
        }
    }
}
