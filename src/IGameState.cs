/*
 * Abstract base for each gameplay state. A subclass sets the status ID in its constructor and
 * implements the init, per-frame update, GUI update and de-init hooks.
 */
using UnityEngine;

public abstract class IGameState
{
	// Variables
	protected GameplayStatus.GAMEPLAYSTATUS m_enStatusID;
	protected InGameGUISystem m_cInGameGUISystem;
	protected bool m_bIsStatusEnded;
	// Properties
	public GameplayStatus.GAMEPLAYSTATUS StatusID { get { return m_enStatusID; } }
	// Methods
	public abstract void InitState(StateArgment iArgment);
	public abstract void UpdateState();
	public abstract void DeInitState();
	public abstract void UpdateGUIState();
}
