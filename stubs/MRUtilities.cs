// Stand-in for MRUtilities, the kit that shows ads and the cross-promotion banner and logs screens
// for analytics. No ad network is here: it prints what it is asked, and it has no video to show, so
// ShowVideoAd calls its failure action, unless a test's own call has set videoCompletes.
using System;

public class MRUtilities {
    public static readonly MRUtilities Instance = new MRUtilities();

    public delegate void RewardedVideoAction();

    /// <summary>Set only by tests: the next videos play to the end and reward the player.</summary>
    public static bool videoCompletes;

    public void LogScreen(string screenName) { Console.WriteLine("analytics: " + screenName); }
    public void ShowCrossPromoBanner() { Console.WriteLine("ads: cross-promo banner shown"); }
    public void HideCrossPromoBanner() { Console.WriteLine("ads: cross-promo banner hidden"); }
    public void ShowInterstitialAd(bool show) { Console.WriteLine("ads: no interstitial to show"); }

    public void ShowVideoAd(RewardedVideoAction onReward, RewardedVideoAction onFail) {
        Console.WriteLine(videoCompletes ? "ads: video completed" : "ads: no video to show");
        (videoCompletes ? onReward : onFail)();
    }
}
