/*
 * Shows or hides the bottom banner and plays rewarded videos, then tells gameManager what the
 * reward was for.
 */
using UnityEngine;
using System.Collections;

using EasyMobile;

public class myAdsScript : MonoBehaviour {

    public void showBannerAd()
    {
        // A saved 1 under boughtFullScreenMode skips the banner; a missing key reads as 0, so the
        // banner shows by default.
        if (PlayerPrefs.GetInt("boughtFullScreenMode") != 1)
        {
            Advertising.ShowBannerAd(BannerAdPosition.Bottom);
        }
    }

    public void hide()
    {
        Advertising.HideBannerAd();
    }

    /// <summary>
    /// reason "continue" continues the level and "oneLife" gives a shield life once the ad is
    /// watched.
    /// </summary>
    public void ShowRewardedAd(string reason)
    {
        if (Advertising.IsRewardedAdReady())
        {
            // The lambda keeps reason, so the reward is picked when the video completes; with no
            // ad ready, nothing happens.
            Advertising.ShowRewardedAd(() => rewardedAdCompleted(reason));
        }
    }

    void rewardedAdCompleted(string reason)
    {
        if (reason == "continue")
        {
            gameManager.Instance.continueTheLevel();
        }
        if (reason == "oneLife")
        {
            gameManager.Instance.giveOneLife();
        }
    }

    public void checkIfRewardedVidoeIsAvailable()
    {
        gameManager.Instance.showVideoBtn.SetActive(Advertising.IsRewardedAdReady());
    }
}
