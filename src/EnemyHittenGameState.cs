/*
 * After InitState it waits one second, then sends GPM_ENEMYHITTENEND on every UpdateState call.
 */
using UnityEngine;

public class EnemyHittenGameState : IGameState {
	
	float m_fTimeSnap;
	float m_fTimeDuration = 1.0f;
	
	GameplayStatus m_cGameplayStatus;
	
	public EnemyHittenGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_ENEMYHITTEN;
		
		// Looked up at construction, so the object named "Level" must already exist when this
		// state is created.
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("EnemyHittenGameState::Init()");
		// Deadline measured from InitState, so each entry restarts the one-second wait.
		m_fTimeSnap = Time.time + m_fTimeDuration;
	}
	
	public override void UpdateState ()
	{	
		if(Time.time > m_fTimeSnap)
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITTENEND, null);
		}
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		Utils.Log("EnemyHittenGameState::DeInit()");
	}
}
