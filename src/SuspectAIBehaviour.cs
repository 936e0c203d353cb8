/*
 * Runs one guard's investigation of a noise as a small state machine that gameplay messages drive.
 * A noise addressed to this guard enables the component and moves the m_goToReach marker to the
 * player's position. When the warning ends, the guard walks to the marker and waits m_fTimeToWait
 * seconds. It then moves the marker back to its post, walks home and disables itself. Each arrival
 * is reported to GameplayStatus, tagged with the guard's name. The state changes only in
 * SendStateMessage, when a matching message comes in.
 */
using UnityEngine;
using System.Collections;

public class SuspectAIBehaviour : SubjectAIObjserver
{

	/// <summary>
	/// SS_STAY has no case in Update, so the guard stands still in it, both when idle and while
	/// waiting for the warning to end.
	/// </summary>
	private enum SUSPECTSTATE
	{
		SS_REACHING = 0,
		SS_REACHED,
		SS_SUSPECTEND,
		SS_STAY
	};

	private Vector3 m_vOriginalPosition;
	private Vector3 m_vDirectionToLook;
	public GameObject m_goToReach;
	private GameObject m_goProtagonist;
	private float m_fTimeNext;
	private SUSPECTSTATE m_eSuspectState;
	private GameplayStatus m_cGameplayStatus;
	private PathFinderPPoints m_pfPathFinder = null;
	/// <summary>
	/// Every object tagged lvl_p when Start runs, passed to PathFinderPPoints as the set of points
	/// it works with.
	/// </summary>
	private ArrayList m_aPatrollingPoints = new ArrayList();

	/// <summary>
	/// All layer bits are set except bit 8, so layer 8 is left out of the point search mask.
	/// </summary>
	public int m_iMaskLayerToSearchPPoints = -1 ^ (1 << 8);
	
	private float m_fTimeInterval = 0.2f;
	private float m_fSuspectSpeed = 2.0f;
	/// <summary>
	/// Holds this guard's name as its only argument, which is the key every outgoing message
	/// carries.
	/// </summary>
	private StateArgment m_saArgment = new StateArgment();
	private float m_fTimeToWait = 2.0f;
	private float m_fTimeToReach = 0.0f;

	void Start ()
	{
		Register ();

		foreach (GameObject iGoPoint in GameObject.FindGameObjectsWithTag("lvl_p"))
		{
			m_aPatrollingPoints.Add(iGoPoint);
		}

		m_pfPathFinder = new PathFinderPPoints(m_aPatrollingPoints);

		// Requires scene objects named Level, carrying a GameplayStatus, and Protagonist.
		m_cGameplayStatus = GameObject.Find ("Level").GetComponent<GameplayStatus> ();
		m_saArgment.AddArgment (name);
		m_vOriginalPosition = transform.position;
		// Starts disabled, so Update does nothing until a noise addressed to this guard enables
		// it.
		enabled = false;
		m_goProtagonist = GameObject.Find ("Protagonist");
		m_eSuspectState = SUSPECTSTATE.SS_STAY;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (m_eSuspectState)
		{
		case SUSPECTSTATE.SS_REACHING:
			PerformReachingState();
			break;
		case SUSPECTSTATE.SS_REACHED:
			PerformReachedState();
			break;
		case SUSPECTSTATE.SS_SUSPECTEND:
			PerformSuspectEndedState();
			break;
		}
	}

	private void PerformWalking()
	{
		// The heading is recomputed at most every m_fTimeInterval seconds, e.g. five times a
		// second at 0.2; between recomputations the last heading keeps being used.
		if (Time.time > m_fTimeNext) {
			m_fTimeNext = Time.time + m_fTimeInterval;
					
			m_vDirectionToLook = m_pfPathFinder.SetNextPositionToReach3(gameObject, m_goToReach, m_iMaskLayerToSearchPPoints).normalized;
		}
				
		// Moves at m_fSuspectSpeed units per second along the normalized heading, e.g. about 0.033
		// units per frame at 60 fps.
		transform.position += m_vDirectionToLook * (m_fSuspectSpeed) * Time.deltaTime;

		Vector3 newDir = transform.forward;
		// Turns only the horizontal part of the facing. Mathf.Lerp clamps t, so at 60 fps t is
		// about 0.5 and halves the gap each frame, while at 30 fps or slower t reaches 1 and the
		// guard snaps to the heading.
		newDir.x = Mathf.Lerp (newDir.x, m_vDirectionToLook.x, Time.deltaTime * 30.2f);
		newDir.z = Mathf.Lerp (newDir.z, m_vDirectionToLook.z, Time.deltaTime * 30.2f);		
		transform.forward = newDir;
	}

	private void PerformReachingState()
	{
		PerformWalking ();
		
		// Arrival is reported on every frame spent within range; the state leaves SS_REACHING only
		// when SendStateMessage receives the matching message.
		if (IsPositionReached ()) {
						m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS, m_saArgment);
				}
	}

	private void PerformReachedState()
	{
		// Once the wait is over, the marker moves back to the post, so the next walk leads home.
		if (Time.time > m_fTimeToReach) {
			m_goToReach.transform.position = m_vOriginalPosition;
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END, m_saArgment);
		}
	}

	private void PerformSuspectEndedState()
	{
		PerformWalking ();
				
		if (IsPositionReached ()) {
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED, m_saArgment);
		}
	}

	private bool IsPositionReached ()
	{
		// A squared distance under 0.5 means within about 0.71 units, measured on all three axes,
		// including height.
		return (transform.position - m_goToReach.transform.position).sqrMagnitude < 0.5f;
	}

	public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch (iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
			enabled = false;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS:
			// Argments[0] is matched against this guard's name; a non-string argument becomes null
			// and never matches, so other guards ignore the message.
			if(iPlusArgments.Argments[0] as string == name)
			{
				m_eSuspectState = SUSPECTSTATE.SS_REACHED;
				// Starts the wait that PerformReachedState checks, e.g. reaching the spot at t=10
				// s means leaving once t>12 s.
				m_fTimeToReach = Time.time + m_fTimeToWait;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END:
			if(iPlusArgments.Argments[0] as string == name)
			{
				m_eSuspectState = SUSPECTSTATE.SS_SUSPECTEND;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
			if(iPlusArgments.Argments[0] as string == name)
			{
				enabled = true;
				m_eSuspectState = SUSPECTSTATE.SS_STAY;
				// The marker is set once, to where the player stands now; later player movement
				// does not move it.
				m_goToReach.transform.position = m_goProtagonist.transform.position;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
			// Not filtered by name: any guard receiving this switches to SS_REACHING, but a
			// disabled one does not move until it is enabled.
			m_eSuspectState = SUSPECTSTATE.SS_REACHING;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
			// Also unfiltered, so every receiving guard stops and disables itself.
			m_eSuspectState = SUSPECTSTATE.SS_STAY;
			enabled = false;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
			if(iPlusArgments.Argments[0] as string == name)
			{
				enabled = false;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
			enabled = false;
			break;
		}
	}
}
