using UnityEngine;

/// <summary>
/// Guardia che non pattuglia: resta al suo posto, guardando nella direzione iniziale.
/// Once an investigation (SuspectAIBehaviour) has brought it back, it stands on its post again
/// facing the way it watched at the start.
/// </summary>
public class StaticPatrollingAIBehaviour : SubjectAIObjserver
{
	private Vector3 m_vPostPosition;
	private Vector3 m_vPostForward;

	void Start()
	{
		Register();
		m_vPostPosition = transform.position;
		m_vPostForward = transform.forward;
	}

	public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		if (iGameplayMessage == GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED && iPlusArgments.Argments[0] as string == name)
		{
			transform.position = m_vPostPosition;
			transform.forward = m_vPostForward;
		}
	}
}
