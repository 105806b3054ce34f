// Stand-in for the game's ad services, which are not rebuilt here: it prints which ad would show.
using System;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void ShowInterstitail()
    {
        Console.WriteLine("Ad: interstitial");
    }

    public void showUnityApplovinAdmob()
    {
        Console.WriteLine("Ad: Unity, AppLovin or AdMob");
    }
}
