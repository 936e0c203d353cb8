using UnityEngine;

/// <summary>
/// Comportamento della scena "loading_screen": se richiesto mostra il banner a schermo intero,
/// aspetta che si chiuda (o che non si carichi) e poi carica SceneToLoad.
/// </summary>
public class GUILoadingBehaviour : MonoBehaviour
{
	public static string SceneToLoad;
	public static bool ShowFullScreenBanner = false;

	private bool m_bWaitingBanner = false;
	private bool m_bSceneRequested = false;

	/// <summary>
	/// Passes through the loading screen to iSceneName.
	/// </summary>
	public static void GoToScene(string iSceneName, bool iShowFullScreenBanner)
	{
		SceneToLoad = iSceneName;
		ShowFullScreenBanner = iShowFullScreenBanner;
		Application.LoadLevel("loading_screen");
	}

	void Start()
	{
		// With banners turned off nothing would ever end the wait, so the ad is asked only when
		// banners are active.
		if (ShowFullScreenBanner && StaticGameSettings.BannerActive)
		{
			m_bWaitingBanner = true;
			BannerAdsManager.ShowBanner(false, true);
		}
	}

	void Update()
	{
		if (m_bSceneRequested || (m_bWaitingBanner && !BannerAdsManager.IsBannerClosed))
		{
			return;
		}
		m_bSceneRequested = true;
		ShowFullScreenBanner = false;
		Application.LoadLevel(SceneToLoad);
	}
}
