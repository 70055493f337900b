using System;
using UnityEngine;
using GoogleMobileAds.Api;


/// <summary>
/// Banner and interstitial ads, kept across scenes. The first copy wins and later copies destroy
/// themselves.
/// </summary>
public class AdManager : MonoBehaviour {

    static AdManager instance = null;
    public static AdManager Instance
    {
        get
        {
            return instance;
        }
    }

    // 광고 단위 ID (출시 전에 실제 ID로 교체)
    const string bannerId = "ADMOB_BANNER_ID";
    const string interstitialId = "ADMOB_INTERSTITIAL_ID";

    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        // 배너 광고는 로드가 끝나면 화면 아래에 나타난다.
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    // 배너 광고 보이기/숨기기
    public void ShowBannerView(bool show)
    {
        if (show)
            bannerView.Show();
        else
            bannerView.Hide();
    }

    // 전면 광고를 로드하고, 로드가 끝나면 바로 보여준다.
    public void InterstitalLoad()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void HandleOnAdLoaded(object sender, EventArgs args)
    {
        interstitial.Show();
    }
}
