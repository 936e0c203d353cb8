// Stand-in for the Google Mobile Ads plug-in: no ad network; banners record Show/Hide, interstitials fail to load.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
	SMART_BANNER
}

public static class GoogleMobileAd
{
	public static readonly GoogleMobileAdController controller = new GoogleMobileAdController();

	private static List<GoogleMobileAdBanner> m_lBanners = new List<GoogleMobileAdBanner>();
	/// <summary>
	/// Every banner created, so the host can print them.
	/// </summary>
	public static List<GoogleMobileAdBanner> Banners { get { return m_lBanners; } }

	public static void Init()
	{
	}

	public static void SetInterstisialsUnitID(string iAndroidID, string iIOSID, string iWin8ID)
	{
	}

	public static void SetBannersUnitID(string iAndroidID, string iIOSID, string iWin8ID)
	{
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor iAnchor, GADBannerSize iSize)
	{
		GoogleMobileAdBanner lBanner = new GoogleMobileAdBanner();
		m_lBanners.Add(lBanner);
		return lBanner;
	}

	/// <summary>
	/// Asks for an interstitial; with no network it fails to load on the next frame (never at once),
	/// when a hidden object's first Update fires "on_interstitial_ad_failed_loading".
	/// </summary>
	public static void StartInterstitialAd()
	{
		GameObject lObject = new GameObject("GoogleMobileAdInterstitial");
		UnityEngine.Object.DontDestroyOnLoad(lObject);
		lObject.AddComponent<GoogleMobileAdInterstitialFailure>();
	}
}

public class GoogleMobileAdController
{
	private Dictionary<string, List<Action>> m_dListeners = new Dictionary<string, List<Action>>();

	public void addEventListener(string iEventName, Action iHandler)
	{
		if (!m_dListeners.ContainsKey(iEventName))
		{
			m_dListeners[iEventName] = new List<Action>();
		}
		m_dListeners[iEventName].Add(iHandler);
	}

	public void dispatch(string iEventName)
	{
		List<Action> lHandlers;
		if (m_dListeners.TryGetValue(iEventName, out lHandlers))
		{
			foreach (Action lHandler in new List<Action>(lHandlers))
			{
				lHandler();
			}
		}
	}
}

public class GoogleMobileAdBanner
{
	private bool m_bIsShown = true;
	public bool IsShown { get { return m_bIsShown; } }

	public void Show()
	{
		if (!m_bIsShown)
		{
			m_bIsShown = true;
			Debug.Log("Banner shown");
		}
	}

	public void Hide()
	{
		if (m_bIsShown)
		{
			m_bIsShown = false;
			Debug.Log("Banner hidden");
		}
	}
}

/// <summary>
/// Lives on the hidden object StartInterstitialAd makes: on its first Update it reports the failed load once and goes.
/// </summary>
public class GoogleMobileAdInterstitialFailure : MonoBehaviour
{
	protected void Update()
	{
		UnityEngine.Object.Destroy(gameObject);
		enabled = false;
		GoogleMobileAd.controller.dispatch("on_interstitial_ad_failed_loading");
	}
}
