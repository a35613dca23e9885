// Stand-in for the ConsoliAds ad SDK: no ad network is reached; each ad prints what would be shown,
// and a shown rewarded video reports completion at once.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdCompletedEvent;

    public string storePackageName;
    public string storeDeveloperName;

    void Awake()
    {
        // One SDK object lives over scene loads; a later copy removes itself.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Debug.Log("Ad: interstitial (scene " + sceneIndex + ")");
    }

    public void ShowBanner()
    {
        Debug.Log("Ad: banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("Ad: rewarded video");
        if (onRewardedVideoAdCompletedEvent != null)
        {
            onRewardedVideoAdCompletedEvent();
        }
    }

    public string RateUsURL()
    {
        return "market://details?id=" + storePackageName;
    }

    public string MoreFunURL()
    {
        return "market://search?q=pub:" + storeDeveloperName;
    }
}
