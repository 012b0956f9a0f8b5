// Stand-in for Google Mobile Ads' banner, ad size and ad request. There is no ad network here:
// loading an ad fails with a message that says so, and Show and Hide only set whether it shows.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A banner keeps only its ad unit id: the size and position given to its constructor are
    /// dropped, where the Google Mobile Ads plugin sizes and places the banner with them.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public readonly List<string> TestDevices = new List<string>(), Keywords = new List<string>();
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public Gender Gender;
        public DateTime? Birthday;
        public bool? TagForChildDirectedTreatment;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.TagForChildDirectedTreatment = tag; return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class BannerView
    {
        public event Action AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event Action<string> AdFailedToLoad;
        public readonly string AdUnitId;
        public bool IsShowing { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { AdUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (AdFailedToLoad != null) AdFailedToLoad("No ad network here: no ad for " + AdUnitId);
        }

        public void Show() { IsShowing = true; }
        public void Hide() { IsShowing = false; }
    }
}
