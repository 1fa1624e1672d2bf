/*
 * Wraps Heyzap rewarded video: Start initializes the SDK and fetches one incentivized ad, and
 * ShowAds shows it when it is ready.
 */
using Heyzap;
using System.Collections;
using UnityEngine;

public class AdsSystem : SingletonMono<AdsSystem>
{
    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZIncentivizedAd.Fetch();
    }

    public bool IsAvailable()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    public void ShowAds(HZIncentivizedAd.AdDisplayListener adDisplayListener)
    {
        // The listener is registered before the availability check, so it is set even when no ad
        // is shown.
        HZIncentivizedAd.SetDisplayListener(adDisplayListener);

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    private IEnumerator CheckAvailable()
    {
        while (!HZIncentivizedAd.IsAvailable())
        {
            yield return null;
        }

        HZIncentivizedAd.Show();
    }


}
