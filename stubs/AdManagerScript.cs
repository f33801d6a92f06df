// Stand-in for the ad service's wrapper that the game finds on the object tagged AdManager. No
// network: it prints what it would show and keeps whether the banner is up.
using UnityEngine;

public class AdManagerScript : MonoBehaviour
{
    public bool isBannerShown;

    public void showBannerAd()
    {
        isBannerShown = true;
        print("ad: banner shown");
    }

    public void hideBannerAd()
    {
        isBannerShown = false;
        print("ad: banner hidden");
    }

    public void showInterstitialAd()
    {
        print("ad: interstitial shown");
    }
}
