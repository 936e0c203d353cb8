/*
 * State for the protagonist leaving cover. It sets its status ID at construction and only logs on
 * init and de-init; its per-frame hooks are empty.
 */
using UnityEngine;

/// <summary>
/// Rappresent the protagonist off hide/covert
/// </summary>
public class OffAWallGameState : IGameState
{
	// Constructor
	public OffAWallGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_OFFAWALL;
	}
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("OffAWallGameState::Init()");
	}
	public override void UpdateState()
	{
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		Utils.Log("OffAWallGameState::DeInit()");
	}
}
