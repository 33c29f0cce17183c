using Yodo1U3dCommon;
using UnityEngine;

public class Yodo1U3dAdvert
{
	// <summary>
	// Show IAP advertisement.
	// </summary>
	public static void showIapInterstitialAd()
	{
		// The result is sent back to the SDK game object by these names, so the method string must
		// match its callback; the other show calls use the same pair.
		Yodo1U3dAdvertForAndroid.showIapInterstitialAd(Yodo1U3dSDK.SharedInstance.sdkGameObjectName, "Yodo1U3dSDKCallBackResult");
	}

	// <summary>
	// Show video advertisement.
	// </summary>
	public static void showRewardVideo()
	{
		Yodo1U3dAdvertForAndroid.showVideoAd(Yodo1U3dSDK.SharedInstance.sdkGameObjectName, "Yodo1U3dSDKCallBackResult");
	}

	// <summary>
	// Checks if there is a reward video available to show.
	// </summary>
	public static bool HasVideoAd()
	{
		return Yodo1U3dAdvertForAndroid.videoAdIsLoaded();
	}

	/// <summary>
	/// Always false; switching is unsupported.
	/// </summary>
	public static bool SwitchAdVideo()
	{
		return false;
	}

	// <summary>
	// Show interstitial advertisement.
	// </summary>
	public static void ShowInterstitialAd()
	{
		Yodo1U3dAdvertForAndroid.showInterstitialAd(Yodo1U3dSDK.SharedInstance.sdkGameObjectName, "Yodo1U3dSDKCallBackResult");
	}

	public static bool SwitchInterstitial()
	{
		return false;
	}

	// <summary>
	// Show banner advertisement.
	// </summary>
	public static void ShowBanner()
	{
		Yodo1U3dAdvertForAndroid.showBannerAd(Yodo1U3dSDK.SharedInstance.sdkGameObjectName, "Yodo1U3dSDKCallBackResult");
	}

	/// <summary>
	/// Alignment is ignored.
	/// </summary>
	public static void SetBannerAlign(Yodo1U3dConstants.BannerAdAlign align)
	{

	}

	// <summary>
	// Hide banner advertisement.
	// </summary>
	public static void HideBanner()
	{
		// No callback is passed, so hiding reports no result.
		Yodo1U3dAdvertForAndroid.removeBannerAd();
	}

	public static bool SwitchBanner()
	{
		return false;
	}
}
