using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        // This creates a bannerview based on the size of device and using the banner sizes available in the Admob settings page.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Uses the view made by CreateBannerView. Show and Hide only toggle its visibility, while
        /// Destroy releases it.
        /// </summary>
        void LoadAd(AdRequest request);
        
        void ShowBannerView();

        void HideBannerView();
        
        void DestroyBannerView();
    }
}
