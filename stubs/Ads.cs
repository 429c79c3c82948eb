// Stand-in for the ad service (not the service's code): it shows no ad and prints what it would
// show.
using System;

public class Ads
{
    private static readonly Ads instance = new Ads();

    public enum BannerPosition
    {
        TOP_CENTER,
        BOTTOM_CENTER
    }

    public static Ads GetInstance() => instance;

    public void ChangeBannerPosition(BannerPosition position) => Console.WriteLine("Ad: banner at " + position);

    public void ChangeBannerPosition(int position) => ChangeBannerPosition((BannerPosition) position);

    public void ShowInterstitial() => Console.WriteLine("Ad: interstitial");

    public void ShowVideoFirst() => Console.WriteLine("Ad: video");
}
