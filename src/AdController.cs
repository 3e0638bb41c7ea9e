using UnityEngine;
using Services;

/// <summary>
/// Asks the ad service (a stand-in here, see README) for the game's ads.
/// </summary>
public class AdController : MonoBehaviour
{
    public void showVideoAd()
    {
        AdService.Show("video");
    }

    public void showInterstitial()
    {
        AdService.Show("interstitial");
    }
}
