/*
 * Shows the chasing GUI while this state is active and hides it in DeInitState. No per-frame work
 * is done.
 */
using UnityEngine;

public class ChasingGameState : IGameState {

	public ChasingGameState(InGameGUISystem iGameGUISystem)
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_CHASING;
		// The stored field is inherited, since this class does not declare it.
		m_cInGameGUISystem = iGameGUISystem;
	}
	
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("ChasingGameState::Init()");
		m_cInGameGUISystem.ShowChasingGUI(true);
	}
	
	public override void UpdateState ()
	{
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		Utils.Log("ChasingGameState::DeInit()");
		m_cInGameGUISystem.ShowChasingGUI(false);
	}
}
