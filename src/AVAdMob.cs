/*
 * Shows a top smart banner and an interstitial through Google Mobile Ads, both loaded with one
 * shared request built from the configured test device IDs. Awake stores the component in the
 * static instance, and init must run before showInterstitial, because the ad objects are null
 * until then. A failed load, or closing the interstitial, reloads with the same request so another
 * ad is queued.
 */
using UnityEngine;
using GoogleMobileAds.Api;
 
public class AVAdMob : MonoBehaviour {
    public static AVAdMob instance;
    [SerializeField]
    private string bannerID;
    [SerializeField]
    private string InterstitialID;
    
    [SerializeField]
    private string[] TestDeviceID;
    

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private AdRequest request;

    void Start() {
        
    }

    void Awake(){
        instance = this;
    }

    public void init()
    {
        bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Top);

        AdRequest.Builder builder = new AdRequest.Builder();
        // Each entry becomes a test device on the shared request.
        foreach (string device in TestDeviceID)
        {
            builder.AddTestDevice(device);
        }

        request = builder.Build();

        bannerView.LoadAd(request);

        bannerView.AdFailedToLoad += reloadBanner;

        this.interstitial = new InterstitialAd(InterstitialID);
        
        this.interstitial.LoadAd(request);
                    // Reloading on close prepares the next interstitial.
                    this.interstitial.AdClosed += reloadInterstitial;
        this.interstitial.AdFailedToLoad += reloadInterstitial;

        Debug.Log("AVAdMob started");

    }

    void reloadBanner(object sender, AdFailedToLoadEventArgs e){
        this.bannerView.LoadAd(request);
    }

    void reloadInterstitial(object sender, System.EventArgs e){
        this.interstitial.LoadAd(request);
    }

    public void showInterstitial(){
        // This method only shows or logs and never starts a load.
        if (this.interstitial.IsLoaded()){
            
            Debug.Log("interstitial show");
            this.interstitial.Show();
        }
        else{
            Debug.Log("interstitial not ready");
        }


    }

    void Update () {
    
    }
}
