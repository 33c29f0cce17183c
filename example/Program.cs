// Calls each of the game's ad calls once, against the ad SDK's stand-in, and prints what comes back.
using System;
using Yodo1U3dCommon;

Console.WriteLine("HasVideoAd: " + Yodo1U3dAdvert.HasVideoAd());
Yodo1U3dAdvert.showRewardVideo();
Console.WriteLine("HasVideoAd: " + Yodo1U3dAdvert.HasVideoAd());
Console.WriteLine("SwitchAdVideo: " + Yodo1U3dAdvert.SwitchAdVideo());
Yodo1U3dAdvert.ShowInterstitialAd();
Console.WriteLine("SwitchInterstitial: " + Yodo1U3dAdvert.SwitchInterstitial());
Yodo1U3dAdvert.showIapInterstitialAd();
Yodo1U3dAdvert.SetBannerAlign(Yodo1U3dConstants.BannerAdAlign.Bottom);
Yodo1U3dAdvert.ShowBanner();
Yodo1U3dAdvert.HideBanner();
Console.WriteLine("SwitchBanner: " + Yodo1U3dAdvert.SwitchBanner());
Console.WriteLine("Results that reached the SDK object: " + string.Join(", ", Yodo1U3dSDK.SharedInstance.results));
