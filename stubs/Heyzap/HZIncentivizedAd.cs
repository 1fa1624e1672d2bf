// Stand-in for the Heyzap rewarded-ad service: an ad is available once fetched, and showing it
// reports at once that it was shown, watched to the end and hidden. No ad is really played.
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        /// <summary>Told of each step of a shown ad ("show", "audio_finished", "hide", "fetch_failed").</summary>
        public delegate void AdDisplayListener(string adState, string adTag);

        private static bool fetched;
        private static bool fetchFailed;
        private static AdDisplayListener listener;

        static HZIncentivizedAd()
        {
            EngineHooks.OnReset += () =>
            {
                fetched = false;
                fetchFailed = false;
                listener = null;
            };
        }

        /// <summary>Test hook: while set, an ad counts as available but Show only reports "fetch_failed".</summary>
        public static void SetFetchFailed(bool failed)
        {
            fetchFailed = failed;
        }

        public static void Fetch()
        {
            fetched = true;
            Debug.Log("Heyzap: incentivized ad fetched");
        }

        public static bool IsAvailable()
        {
            return fetched || fetchFailed;
        }

        public static void SetDisplayListener(AdDisplayListener adDisplayListener)
        {
            listener = adDisplayListener;
        }

        /// <summary>Plays the fetched ad (callers check IsAvailable first): the listener hears "show",
        /// "audio_finished", "hide" at once.</summary>
        public static void Show()
        {
            if (fetchFailed)
            {
                Debug.Log("Heyzap: incentivized ad fetch_failed");
                listener?.Invoke("fetch_failed", string.Empty);
                return;
            }
            Debug.Log("Heyzap: incentivized ad shown");
            AdDisplayListener current = listener;
            current?.Invoke("show", string.Empty);
            current?.Invoke("audio_finished", string.Empty);
            current?.Invoke("hide", string.Empty);
        }
    }
}
