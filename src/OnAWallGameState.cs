/*
 * State for the protagonist in cover. It sets its status ID at construction and only logs on init
 * and de-init; its per-frame hooks are empty.
 */
using UnityEngine;

/// <summary>
/// Rappresent the protagonist hide/covert
/// </summary>
public class OnAWallGameState : IGameState
{
	// Constructor
	public OnAWallGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_ONAWALL;
	}
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("OnAWallGameState::Init()");
	}
	public override void UpdateState()
	{
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		Utils.Log("OnAWallGameState::DeInit()");
	}
}
