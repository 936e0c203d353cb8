/*
 * Pre-level tips screen. On entry it shows a banner ad and the tips GUI. While the first mouse
 * button is held, UpdateGUIState sends GPM_ENDSTATISTICINTROLEVEL to GameplayStatus and plays the
 * level-begin sound. On exit it hides the banner and the tips.
 */
using UnityEngine;

public class StatisticIntroLevelGameState : IGameState
{
	private GameplayStatus m_cGameplayStatus;
	// Constructor
	public StatisticIntroLevelGameState(InGameGUISystem iGameGUISystem)
	{
		m_cInGameGUISystem = iGameGUISystem;
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_STATISTICINTROLEVEL;
	}
	public override void InitState(StateArgment iArgment)
	{
		BannerAdsManager.ShowBanner(true, false);
		Utils.Log("StatisticIntroLevelGameState::Init()");
		// Looked up on entry rather than in the constructor, so the "Level" object only has to
		// exist once InitState runs.
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_cInGameGUISystem.ShowTips(true);
	}
	public override void UpdateState()
	{
	}
	public override void UpdateGUIState()
	{
		if(Input.GetMouseButton(0))
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDSTATISTICINTROLEVEL, null);
			MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.LEVELBEGIN);
		}
	}
	public override void DeInitState()
	{
		BannerAdsManager.ShowBanner(false, false);
		m_cInGameGUISystem.ShowTips(false);
		Utils.Log("StatisticIntroLevelGameState::DeInit()");
	}
}
