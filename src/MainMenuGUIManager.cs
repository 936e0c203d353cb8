using UnityEngine;

public class MainMenuGUIManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		BannerAdsManager.ShowBanner(false,false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnPlayButtonClick()
	{
		GUILoadingBehaviour.GoToScene("LevelSelectionScreen",false);
	
	}
	
	public void OnCreditsButtonClick()
	{
		GUILoadingBehaviour.GoToScene("CreditsGameScreen",false);
	}
	
	

}
