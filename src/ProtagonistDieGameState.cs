using UnityEngine;

public class ProtagonistDieGameState : IGameState {

	/// <summary>
	/// Constructor of protagonist die game state. This state manage when protagonist died.
	/// </summary>
	/// <param name="iGameGUISystem">An InGameGUISystem Object</param>
	public ProtagonistDieGameState(InGameGUISystem iGameGUISystem)
	{
		m_cInGameGUISystem = iGameGUISystem;
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_PLAYERDEAD;
	}
	/// <summary>
	/// This method is called when a new instance of this GameState is istantiated
	/// </summary>
	public override void InitState(StateArgment iArgment)
	{
		BannerAdsManager.ShowBanner(true, false);
		Utils.Log("ProtagonistDieGameState::Init()");
		Camera.main.GetComponent<CameraFade>().FadeIn(0.5f);
		m_cInGameGUISystem.ShowGameOverMenu(true);
	}
	/// <summary>
	/// This method is called in iterative way when this instance is active
	/// </summary>
	public override void UpdateState()
	{
	
	}
	/// <summary>
	/// This method is called in iterative way when this instance is active
	/// </summary>
	public override void UpdateGUIState()
	{
	}
	/// <summary>
	/// This method is called when this game state is going to be destroyed
	/// </summary>
	public override void DeInitState()
	{
		BannerAdsManager.ShowBanner(false, false);
		Utils.Log("ProtagonistDieGameState::DeInit()");
		m_cInGameGUISystem.ShowGameOverMenu(false);
	}
}
