using UnityEngine;

/// <summary>
/// Comportamento della scena "LoadingUserDataScreen": carica i dati di gioco, l'utente, i livelli
/// e gli slot equipaggiati, avvia il sistema dei banner e passa al menu principale.
/// </summary>
public class LoadingUserDataBehaviour : MonoBehaviour
{
	private bool m_bSceneRequested = false;

	void Start()
	{
		GameDataRepository.LoadDataInformation();
		UserPropertiesManager.InitUserPropertiesManager();
		WorldGameLevelManager.InitWorldGameLevel();
		BuyableObjectsFactory.InitBuyableObject();
		BannerAdsManager.InitBannerSystem();
	}

	void Update()
	{
		if (!m_bSceneRequested)
		{
			m_bSceneRequested = true;
			GUILoadingBehaviour.GoToScene("MainMenuScreen", false);
		}
	}
}
