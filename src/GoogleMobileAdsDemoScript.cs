/*
 * Shows a banner ad at the top of the screen with the Google Mobile Ads plugin. Start creates the
 * banner view, attaches handlers that only log each ad lifecycle event, requests an ad and then
 * shows the banner. The banner view field is shared by every method, so nothing else may run
 * before Start has created it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    private BannerView bannerView;
    
    // Use this for initialization
    void Start() {
        // Initiaze the banner view....
        string id = "ca-app-pub-0000000000000000/0000000000";

        // The banner view must exist before handlers are attached and before RequestBanner or
        // ShowBanner, which both use it.
        bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);

        // Attach the listeners....
        bannerView.AdLoaded += HandleAdLoaded;
        
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        
        bannerView.AdOpened += HandleAdOpened;
        
        bannerView.AdClosing += HandleAdClosing;
        
        bannerView.AdClosed += HandleAdClosed;
        
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        
        // first request a banner to show...
        RequestBanner();
        
        // Then show banner
        ShowBanner();
    }
    
	#region Banner Related Methods....
	
	// custom methods...
    private void RequestBanner()
    {
        // Builds a request that marks the simulator and one device as test devices and adds a
        // keyword, demographic targeting, the child-directed flag and a background color extra,
        // then loads it into the banner.
        AdRequest request = new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1989, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg","9B30FF")
                .Build();
        
        bannerView.LoadAd(request);   
        
    }
    
    private void ShowBanner()
    {
     
        // Show is called right after LoadAd, without waiting for the AdLoaded event.
        bannerView.Show();
        
    }
    
    private void HideBanner()
    {
        
        bannerView.Hide();
        
    }
    
	#endregion
    
    #region Banner callback handlers
    
    public void HandleAdLoaded()
    {
        print("HandleAdLoaded event received.");
    }
    
    /// <summary>
    /// The message carries the failure reason passed by the plugin.
    /// </summary>
    public void HandleAdFailedToLoad(string message)
    {
        print("HandleFailedToReceiveAd event received with message: " + message);
    }
    
    public void HandleAdOpened()
    {
        print("HandleAdOpened event received");
    }
    
    /// <summary>
    /// Private, unlike the other handlers, but it still receives events because it is subscribed
    /// from inside the class.
    /// </summary>
    private void HandleAdClosing()
    {
        print("HandleAdClosing event received");
    }
    
    public void HandleAdClosed()
    {
      
        print("HandleAdClosed event received");
    }
    
    public void HandleAdLeftApplication()
    {
        print("HandleAdLeftApplication event received");
        
    }
    #endregion
}
