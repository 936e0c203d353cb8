/*
 * Handles the in-game menu buttons: replaying the level, leaving for the level selection or the
 * shop, and toggling music and sound effects. Every scene change stores its target in
 * GUILoadingBehaviour's static fields and then loads the loading scene. The audio toggles keep
 * StaticGameSettings, the button images, the AudioSpeaker sources' volume and the saved
 * PlayerPrefs values in step. Start copies the current settings onto the buttons when the panel
 * appears.
 */
using UnityEngine;

public class InGameGUIPanel : MonoBehaviour 
{
	public GameObject m_guiFacebookButton;
	public GameObject m_guiDebugLabel;
	public GameObject m_guiMusicButton;
	public GameObject m_guiFxButton;

	// Use this for initialization
	void Start () 
	{
		// Both the UIButton normal sprite and the UISprite name are set, since NGUI's button
		// restores its normal sprite after hover or press and would otherwise bring back the old
		// image.
		if(StaticGameSettings.MusicOn)
		{
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_on";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_on";
		}
		else
		{
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_off";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_off";
		}
		
		if(StaticGameSettings.FxOn)
		{	
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
		}
		else
		{
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnReplayLevelClick()
	{
		// Time.timeScale is global and survives scene loads, so it is reset to 1 here; a paused
		// value of 0 would otherwise freeze the next scene.
		Time.timeScale = 1.0f;
		// The target is stored before the load so the loading scene can read it; replay reloads
		// the currently loaded level by name.
		GUILoadingBehaviour.SceneToLoad = Application.loadedLevelName;
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	}
	
	public void OnBackToMainMenuClick()
	{
		Time.timeScale = 1.0f;
		
		GUILoadingBehaviour.SceneToLoad = "LevelSelectionScreen";
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	}

	public void OnGoToShopClick()
	{
		Time.timeScale = 1.0f;
		
		GUILoadingBehaviour.SceneToLoad = "ShopGameScreen";
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	
	}

	public void OnMusicButtonClick()
	{
		if(StaticGameSettings.MusicOn)
		{
			StaticGameSettings.MusicOn = false;
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_off";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_off";

			// Volume and the saved Music key change only if an object named AudioSpeaker exists;
			// the setting flag and the button image change either way.
			GameObject lGoAudioSpeaker = GameObject.Find("AudioSpeaker");
			if(lGoAudioSpeaker != null)
			{
				lGoAudioSpeaker.GetComponent<AudioSource>().volume = 0.0f;
				PlayerPrefs.SetInt("Music",0);
			}
		}
		else
		{
			StaticGameSettings.MusicOn = true;
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_on";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_on";
			
			GameObject lGoAudioSpeaker = GameObject.Find("AudioSpeaker");
			if(lGoAudioSpeaker != null)
			{
				lGoAudioSpeaker.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
				PlayerPrefs.SetInt("Music",1);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	public void OnFxButtonClick()
	{
		if(StaticGameSettings.FxOn)
		{
			StaticGameSettings.FxOn = false;
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";

			GameObject lGoAudioSpeaker = GameObject.Find("AudioSpeaker");
			if(lGoAudioSpeaker != null)
			{
				// Effects play through the AudioSpeaker child named SoundEffect, so only that
				// source is muted and the music keeps its volume.
				lGoAudioSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>().volume = 0.0f;

				PlayerPrefs.SetInt("Fx",0);
			}
		}
		else
		{
			StaticGameSettings.FxOn = true;
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
		
			GameObject lGoAudioSpeaker = GameObject.Find("AudioSpeaker");
			if(lGoAudioSpeaker != null)
			{
				lGoAudioSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
				PlayerPrefs.SetInt("Fx",1);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	public void OnShareWithFacebookClick()
	{
	
	}

}
