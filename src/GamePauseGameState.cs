/*
 * Pause state. On entry it shows a banner ad, freezes game time by setting Time.timeScale to zero,
 * and fills the pause menu with the level's stored best time, rupee count, kill ratio and stealth
 * trophy. On exit it hides both and sets the time scale back to one. The constructor looks up the
 * GameplayStatus on the object named "Level" once, so that object must exist when the state is
 * built.
 */
using UnityEngine;

public class GamePauseGameState : IGameState
{
	private GameplayStatus m_cGameplayStatus;
	// Constructor
	public GamePauseGameState(InGameGUISystem iGameGUISystem)
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_GAMEPAUSE;
		m_cInGameGUISystem = iGameGUISystem;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	/// <summary>
	/// Init method of this State
	/// </summary>
	public override void InitState(StateArgment iArgment)
	{
		BannerAdsManager.ShowBanner(true, false);
		Utils.Log("GamePauseGameState::Init()");
		Time.timeScale = 0.0f;
		int rupeeTaken = m_cGameplayStatus.CurrentGameLevelInfo.NumberOfRupeeTaken;
		// Formatted as killed over total; for example, 3 killed out of 7 in the level gives "3/7".
		string enemiesKilled = m_cGameplayStatus.CurrentGameLevelInfo.NumberOfEnemiesKilled + "/" + m_cGameplayStatus.CurrentGameLevelInfo.NumberOfEnemiesIntoLevel;
		bool stealthTrophy = m_cGameplayStatus.CurrentGameLevelInfo.StealthThropy;
		string bestRecord = m_cGameplayStatus.CurrentGameLevelInfo.MyBestTime;
		m_cInGameGUISystem.SetPauseMenuParams(bestRecord, rupeeTaken, enemiesKilled, stealthTrophy);
		m_cInGameGUISystem.ShowPauseMenu(true);
	}
	/// <summary>
	/// Update method of this State
	/// </summary>
	public override void UpdateState()
	{
	}
	/// <summary>
	/// UpdateGUI method of this State
	/// </summary>
	public override void UpdateGUIState()
	{
	}
	/// <summary>
	/// DeInit method of this State
	/// </summary>
	public override void DeInitState()
	{
		BannerAdsManager.ShowBanner(false, false);
		m_cInGameGUISystem.ShowPauseMenu(false);
		Time.timeScale = 1.0f;
		Utils.Log("GamePauseGameState::DeInit()");
	}
}
