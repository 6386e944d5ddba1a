// Stand-in for the AdMob ad service: nothing is served, it only prints that an interstitial was shown.
public static class AdMob
{
    public static void showInterstitial() => UnityEngine.Engine.Log("interstitial shown");
}
