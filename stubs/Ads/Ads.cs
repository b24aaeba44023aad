// Stand-in for the outside ads scripts: no ad network. Every ad counts as watched to the end, and
// a rewarded WatchToResume video hands its reward to the lose screen.
using UnityEngine;
using UnityEngine.Advertisements;

public enum RewardType
{
    WatchToResume,
}

public class BannerTopAd : MonoBehaviour
{
    private static BannerTopAd s_instance;

    public bool isShowing = true;

    public static BannerTopAd Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("BannerTopAd");
                s_instance = go.AddComponent<BannerTopAd>();
                DontDestroyOnLoad(go);
            }
            return s_instance;
        }
    }

    public void HideBanner()
    {
        isShowing = false;
    }
}

public class UnityAdsManager : MonoBehaviour
{
    private static UnityAdsManager s_instance;

    public int interstitialCount;

    public static UnityAdsManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("UnityAdsManager");
                s_instance = go.AddComponent<UnityAdsManager>();
                DontDestroyOnLoad(go);
            }
            return s_instance;
        }
    }

    public void ShowInterstitialAds()
    {
        interstitialCount++;
    }

    public void ShowRewardedVideo(RewardType type)
    {
        ShowResult result = ShowResult.Finished;
        if (result == ShowResult.Finished && type == RewardType.WatchToResume)
        {
            UI_LevelLoseUI.instance.GetReward();
        }
    }
}
