// Replacement for DOTween: a tween moves one value of a target linearly over a duration in game
// time, then sets the end value exactly and runs its OnComplete callback.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A running tween; it belongs to one target (a component) and stops when that is destroyed.</summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal double elapsed;
        internal TweenCallback onComplete;

        /// <summary>Reads the start value and gives the setter for a progress from 0 to 1 (1 sets the end value exactly).</summary>
        internal Func<Action<float>> startup;
        internal Action<float> apply;
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Runs the callback once the tween has reached its end value.</summary>
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
