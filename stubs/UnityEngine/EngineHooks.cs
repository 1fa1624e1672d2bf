// Stand-in engine (not Unity): the hooks through which the other replacements in this assembly
// (the DOTween replacement) follow the engine's frames and resets.
using System;

namespace UnityEngine
{
    internal static class EngineHooks
    {
        /// <summary>Raised once a frame, after Update and the coroutines, with Time.deltaTime.</summary>
        public static event Action<float> AfterUpdate;

        /// <summary>Raised by Host.Reset.</summary>
        public static event Action OnReset;

        public static void RaiseAfterUpdate(float deltaTime) => AfterUpdate?.Invoke(deltaTime);

        public static void RaiseReset() => OnReset?.Invoke();
    }
}
