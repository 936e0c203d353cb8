using UnityEngine;

public class SneakingGameState : IGameState {

	/// <summary>
	/// Constructor of a normal mode game state. This state manage when protagonist walking.
	/// </summary>
	public SneakingGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING;
	}
	/// <summary>
	/// This method is called when a new instance of this GameState is istantiated
	/// </summary>
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("SneakingGameState::Init()");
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
		Utils.Log("SneakingGameState::DeInit()");
	}
}
