/*
 * Short alert state. On entry it shows the warning GUI and sets a deadline 1.2 seconds ahead. The
 * first update past the deadline sends GPM_WARNINGENDED with the stored argument, once per entry.
 * Re-entering resets both the deadline and the sent flag, and de-init hides the GUI.
 */
using UnityEngine;

public class WarningGameState : IGameState
{
	private float m_fDuration = 1.2f;
	private float m_fTimeToReach;
	private bool m_bAlreadySent;
	private GameplayStatus m_cGameplayStatus;
	private StateArgment m_asStateArgment;
	// Constructor
	public WarningGameState(InGameGUISystem iGameGUISystem)
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_WARNING;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_cInGameGUISystem = iGameGUISystem;
	}
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("WarningGameState::Init()");
		// Time.time is scaled time, so the deadline does not advance while timeScale is zero.
		m_fTimeToReach = Time.time + m_fDuration;
		m_bAlreadySent = false;
		// rientrando nello stato per un messaggio senza argomenti (pozzanghera, urlo...) resta la guardia che ha sentito
		if(iArgment != null) m_asStateArgment = iArgment;
		m_cInGameGUISystem.ShowWarningGUI(true);
	}
	public override void UpdateState()
	{
		// Strictly after the deadline. m_bAlreadySent stops later frames from resending while the
		// state stays active.
		if(Time.time > m_fTimeToReach && !m_bAlreadySent)
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED, m_asStateArgment);
			m_bAlreadySent = true;
		}
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		m_bAlreadySent = false;
		m_cInGameGUISystem.ShowWarningGUI(false);
		Utils.Log("WarningGameState::DeInit()");
	}
}
