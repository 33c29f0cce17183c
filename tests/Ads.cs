using Xunit;
using Yodo1U3dCommon;

public class AdsTests
{
    [Fact]
    public void ShowCallsReachTheSdkObjectAndTheVideoIsReadyUntilShown()
    {
        // Relies on the SDK's static state being untouched: the video starts loaded and results
        // are empty.
        Assert.True(Yodo1U3dAdvert.HasVideoAd());
        Yodo1U3dAdvert.showRewardVideo();
        Assert.False(Yodo1U3dAdvert.HasVideoAd());
        Yodo1U3dAdvert.showRewardVideo();
        Yodo1U3dAdvert.ShowInterstitialAd();
        Yodo1U3dAdvert.showIapInterstitialAd();
        Yodo1U3dAdvert.ShowBanner();
        Yodo1U3dAdvert.HideBanner();
        // The second show gives "not loaded" because the first show unloads the video; hiding the
        // banner adds no result.
        Assert.Equal(new[] { "reward video rewarded", "reward video not loaded", "interstitial closed", "IAP interstitial closed", "banner shown" },
            Yodo1U3dSDK.SharedInstance.results);
        // All three switches read false.
        Assert.False(Yodo1U3dAdvert.SwitchAdVideo() || Yodo1U3dAdvert.SwitchInterstitial() || Yodo1U3dAdvert.SwitchBanner());
    }
}
