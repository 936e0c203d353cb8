/*
 * Level-complete screen. On entry it merges this run's results into the stored GameLevelInfo,
 * keeping the better of the old and new values. It then computes coins through
 * CoinsCalculatorManager, starts the level-completed animation, and saves user, level and power-up
 * data. The animation receives the balance before and after the award, and AddCoins runs only
 * after that call.
 */
using UnityEngine;

public class StatisticOutroLevelGameState : IGameState
{
	private GameplayStatus m_cGameplayStatus;
	// Constructor
	public StatisticOutroLevelGameState(InGameGUISystem iGameGUISystem)
	{
		m_cInGameGUISystem = iGameGUISystem;
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_STATISTICOUTROLEVEL;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	
	public override void InitState(StateArgment iArgment)
	{
		BannerAdsManager.ShowBanner(true, false);
		m_cInGameGUISystem.ShowLevelCompletedMenu(true);
		// Updating current level's data
		GameLevelInfo cLevelInfo = m_cGameplayStatus.CurrentGameLevelInfo;
		// The trophy only moves from false to true; once earned it is never cleared here.
		if( cLevelInfo.StealthThropy == false && m_cGameplayStatus.StillStealth == true )
		{
			cLevelInfo.StealthThropy = true;
		}
		// Update rupee taken
		int lastRecord = cLevelInfo.NumberOfRupeeTaken;
		int currentRecord = m_cGameplayStatus.RupeeTaken;
		// Ties count, so a stored 5 and a new 5 still write; a lower count leaves the stored value
		// alone.
		if( currentRecord >= lastRecord )
		{
			cLevelInfo.NumberOfRupeeTaken = currentRecord;
		}
		//  Update enemies killed
		int lastEnemiesRecord = cLevelInfo.NumberOfEnemiesKilled;
		int currentEnemiesRecord = m_cGameplayStatus.EnemiesKilled;
		if( currentEnemiesRecord >= lastEnemiesRecord )
		{
			cLevelInfo.NumberOfEnemiesKilled = currentEnemiesRecord;
		}
		// Update my best time
		float lastTimeRecord = cLevelInfo.MyBestTimeInSeconds;
		float currentTimeRecord = m_cGameplayStatus.TimePassed;
		bool isANewRecord = false;
		string tmpTime = m_cGameplayStatus.CurrentTimeInString;
		// Lower is better, and an equal time also counts as a record and sets IsNewRecord. For
		// example, a stored 62.0 s and a run of 58.5 s store 58.5.
		if( currentTimeRecord <= lastTimeRecord )
		{
			isANewRecord = true;
			cLevelInfo.MyBestTimeInSeconds = currentTimeRecord;
			cLevelInfo.IsNewRecord = true;
		}
		int iLastCoinsValue = UserPropertiesManager.Coins;
		// Coins use this run's rupees and kills, not the stored maxima, plus the trophy value
		// after the update above.
		int iCoinsTaken = CoinsCalculatorManager.GetCoinsTaken(true, currentRecord, isANewRecord, currentEnemiesRecord, cLevelInfo.StealthThropy);
		m_cInGameGUISystem.PlayLevelCompletedAnimation(iLastCoinsValue, UserPropertiesManager.Coins + iCoinsTaken, tmpTime, isANewRecord, cLevelInfo.NumberOfRupeeTaken, cLevelInfo.NumberOfEnemiesKilled, cLevelInfo.NumberOfEnemiesIntoLevel, cLevelInfo.StealthThropy);
		UserPropertiesManager.AddCoins(iCoinsTaken);
		// Saved after AddCoins, so the persisted balance includes the coins just awarded.
		UserPropertiesManager.SaveUserPropertiesOnFile();
		WorldGameLevelManager.SaveLevelInformation(cLevelInfo);
		BuyableObjectsFactory.SavePowerUpSlotOnFile();
	}
	public override void UpdateState()
	{
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		Utils.Log("StatisticOutroLevelGameState::DeInit()");
		m_cInGameGUISystem.ShowLevelCompletedMenu(false);
		BannerAdsManager.ShowBanner(false, false);
	}
}
