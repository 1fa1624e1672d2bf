// Stand-in for the Heyzap ad service: starting the SDK only logs; no network is contacted.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        /// <summary>Logs that the ad service was started.</summary>
        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: Start " + publisherId + " options " + options);
        }
    }
}
