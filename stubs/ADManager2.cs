// Stand-in for ADManager2, the ad service: a video counts as watched unless a test sets videoWatched to false.
using System;
using UnityEngine;

public class ADManager2 : MonoSingleton<ADManager2>
{
    public static bool videoWatched = true;
    public int interstitials;

    public void PreFetchVideo() { }

    public void ViewVideo(Action<bool> onEnd)
    {
        Debug.Log("video ad: " + (videoWatched ? "watched" : "not watched"));
        onEnd(videoWatched);
    }

    public void ViewInterstitail()
    {
        interstitials++;
        Debug.Log("interstitial ad");
    }
}
