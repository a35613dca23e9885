using UnityEngine;

/// <summary>
/// The game's calls into the ConsoliAds SDK; no ad is shown once ads are removed.
/// </summary>
public static class ConsoliPELDERIXUtills
{
    public const string feedbackEmail = "feedback@example.com";
    // Placement of the ad shown when leaving the game from the main menu.
    const int exitAdScene = 4;

    static bool adsRemoved()
    {
        return PlayerPrefs.GetInt("RemoveAds") == 1;
    }

    public static void showAd(int sceneIndex)
    {
        if (!adsRemoved())
        {
            ConsoliAds.Instance.ShowInterstitial(sceneIndex);
        }
    }

    public static void showBanner()
    {
        if (!adsRemoved())
        {
            ConsoliAds.Instance.ShowBanner();
        }
    }

    public static void showExitAd()
    {
        showAd(exitAdScene);
    }

    // A rewarded video is asked for by the player, for a reward, so it stays after ads are removed.
    public static void showRewardedVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo();
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        ConsoliAds.Instance.HideBanner();
    }

    public static void logScreen(string screenName)
    {
        Debug.Log("Screen: " + screenName);
    }

    public static void sendFeedbackEmail()
    {
        Application.OpenURL("mailto:" + feedbackEmail + "?subject=Feedback");
    }
}
