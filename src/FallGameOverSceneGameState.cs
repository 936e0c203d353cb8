/*
 * Waits two seconds after InitState, then sends GPM_GAMEOVERSCENEENDED on every update.
 */
using UnityEngine;

public class FallGameOverSceneGameState : IGameState {

	float m_fTimeToReach;
	float m_fTimeToWait = 2.0f;
	
	GameplayStatus m_cGameplayStatus;
	GameObject m_goEnemy;
	
	private GameObject m_goFeedback;
	
	public FallGameOverSceneGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_FALLGAMEOVERSCENE;
		
		// Resolved once at construction, which needs the object named "Level" to be present by
		// then.
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("FallGameOverSceneGameState::Init()");
		// The deadline restarts on each InitState.
		m_fTimeToReach = Time.time +m_fTimeToWait; 
	}
	
	public override void UpdateState ()
	{
		if(Time.time > m_fTimeToReach)
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_GAMEOVERSCENEENDED, null);
		}
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		Utils.Log("FallGameOverSceneGameState::DeInit()");
	}
}
