/*
 * Static wrapper around Google Mobile Ads for a bottom banner and full-screen interstitials.
 * InitBannerSystem must run once before ShowBanner, which uses the banner it creates.
 * IsBannerClosed lets callers wait for an interstitial to finish. ShowBanner clears the flag when
 * one starts, and a closed or failed-loading event sets it again, as does having no internet.
 */
using UnityEngine;

public class BannerAdsManager
{
	/// <summary>
	/// Per-platform unit IDs, passed in Android, iOS, Windows order.
	/// </summary>
	private const string ANDROID_INTERSTITIAL_AD_UNIT_ID = "<ANDROID_INTERSTITIAL_AD_UNIT_ID>";
	private const string ANDROID_BANNERS_AD_UNIT_ID = "<ANDROID_BANNERS_AD_UNIT_ID>";
	private const string IOS_INTERSTITIAL_AD_UNIT_ID = "<IOS_INTERSTITIAL_AD_UNIT_ID>";
	private const string IOS_BANNERS_AD_UNIT_ID = "<IOS_BANNERS_AD_UNIT_ID>";
	private const string WIN8_INTERSTITIAL_AD_UNIT_ID = "<WIN8_INTERSTITIAL_AD_UNIT_ID>";
	private const string WIN8_BANNERS_AD_UNIT_ID = "<WIN8_BANNERS_AD_UNIT_ID>";

	private static GoogleMobileAdBanner m_gmbBannerSmall = null;
	private static GoogleMobileAdBanner m_gmbBannerFullScreen;
	private static bool m_bIsBannerClosed;
	public static bool IsBannerClosed {get {return m_bIsBannerClosed;}}

	public static void InitBannerSystem ()
	{
		if (StaticGameSettings.BannerActive)
				{
			GoogleMobileAd.Init ();
			GoogleMobileAd.SetInterstisialsUnitID (ANDROID_INTERSTITIAL_AD_UNIT_ID, IOS_INTERSTITIAL_AD_UNIT_ID, WIN8_INTERSTITIAL_AD_UNIT_ID);
			GoogleMobileAd.SetBannersUnitID (ANDROID_BANNERS_AD_UNIT_ID, IOS_BANNERS_AD_UNIT_ID, WIN8_BANNERS_AD_UNIT_ID);
			// Created hidden at the bottom centre; ShowBanner then shows or hides it.
			m_gmbBannerSmall = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
					m_gmbBannerSmall.Hide();
			// Both events set the flag, so a failed load ends a caller's wait the same way a close
			// does.
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_closed", BannerFullClosed);
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_failed_loading", BannerFullClosed);
				}
	}
	
	public static void ShowBanner (bool iSmall, bool iFullScreen)
	{
		// Without internet nothing is shown and the flag is set at once; with internet but banners
		// turned off, nothing changes.
		if (StaticGameSettings.InternetActive) {
						if (StaticGameSettings.BannerActive) {
								if (iSmall) {
										m_gmbBannerSmall.Show ();
								} else {
										m_gmbBannerSmall.Hide ();
								}
			
								if (iFullScreen) {
					GoogleMobileAd.StartInterstitialAd();
					m_bIsBannerClosed = false;
								}
						}
				} else {
						BannerFullClosed ();
				}
	}
	
	public static void DestroyBanner ()
	{
	}
	
	private static void BannerFullClosed ()
	{
		m_bIsBannerClosed = true;
	}
}
