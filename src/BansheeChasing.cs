/*
 * Moves an enemy toward the object named Protagonist along the ground plane and cycles FOLLOWING,
 * SCREAMING and WAITING. It sends scream on and off messages through the Level's GameplayStatus.
 * It starts disabled, and gameplay messages received in SendStateMessage switch it on or off.
 */
using UnityEngine;

public class BansheeChasing : SubjectAIObjserver
{
	public enum BANSHEESTATUS
	{
		FOLLOWING = 0,
		SCREAMING,
		WAITING
	}
	private GameObject m_goTarget = null;
	private Vector3 m_vPositionToReach = new Vector3();
	private Vector3 m_vCurrentPosition = new Vector3();
	private Vector3 m_vDirectionToLook = new Vector3(0, 0, 0);
	/// <summary>
	/// Compared with a squared distance, so 20 means about 4.47 units.
	/// </summary>
	public float m_fDistanteToHit = 20.0f;
	private float m_fTimeInterval = 0.1f;
	private float m_fTimeNext = 0.0f;
	public float m_fSpeed = 4.5f;

	public float m_fCurrentPauseTime = 0.0f;
	public float m_fPauseTime = 0.1f;
	public float m_fScreamTime = 1.0f;
	public BANSHEESTATUS m_bsCurrentState = BANSHEESTATUS.FOLLOWING;

	private GameplayStatus m_cGameplayStatus = null;

	// Use this for initialization
	void Start ()
	{
		Register();
		m_goTarget = GameObject.Find("Protagonist");
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		// Stays inactive until GPM_ENDALLARMPRESENTATION arrives.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scream timers advance even during the door presentation, so a scream can end while
		// movement is paused.
		checkScream();
		if( m_cGameplayStatus.CurrentState != GameplayStatus.GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION )
		{
			if( m_bsCurrentState == BANSHEESTATUS.FOLLOWING )
			{
				// The heading is refreshed every 0.1 s, while movement uses the stored heading on
				// every frame.
				if( Time.time > m_fTimeNext )
				{
					m_fTimeNext = Time.time + m_fTimeInterval;
					SetNextPositionToReach();
				}
				
				// Set the position
				transform.position += m_vDirectionToLook.normalized * m_fSpeed * Time.deltaTime;
			
				// Set the forward vector
				Vector3 vNowForward = transform.forward;
				// The factor 30.2 times deltaTime is about 0.5 at 60 fps, so the facing closes
				// half the gap each frame; y keeps its current value.
				vNowForward.x = Mathf.Lerp( vNowForward.x, m_vDirectionToLook.x, Time.deltaTime * 30.2f );
				vNowForward.z = Mathf.Lerp( vNowForward.z, m_vDirectionToLook.z, Time.deltaTime * 30.2f );
				transform.forward = vNowForward;
			
				CanScream();
			}
		}
	}
	
	void checkScream()
	{
		if( m_bsCurrentState == BANSHEESTATUS.SCREAMING
		   && Time.time > m_fCurrentPauseTime)
		{
			m_cGameplayStatus.SendGameplayMessage( GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_OFF, null );
			m_bsCurrentState = BANSHEESTATUS.WAITING;
			// Setting the pause ahead of now keeps the WAITING check below from firing in the same
			// call.
			m_fCurrentPauseTime = Time.time + m_fPauseTime;
		}
		
		if( m_bsCurrentState == BANSHEESTATUS.WAITING
		   && Time.time > m_fCurrentPauseTime)
		{
			m_bsCurrentState = BANSHEESTATUS.FOLLOWING;
		}
	}
	
	void CanScream()
	{
		float fSquareDistanceBetweenPlayer = (transform.position - m_goTarget.transform.position).sqrMagnitude;
		if( fSquareDistanceBetweenPlayer < m_fDistanteToHit )
		{
			m_cGameplayStatus.SendGameplayMessage( GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_ON, null );
			// Screaming lasts m_fScreamTime, then waiting lasts m_fPauseTime, before following
			// resumes.
			m_fCurrentPauseTime = Time.time + m_fScreamTime;
			m_bsCurrentState = BANSHEESTATUS.SCREAMING;
		}
	}
	
	public override void SendStateMessage( GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage,
										   GameplayStatus.GAMEPLAYSTATUS iStatus,
										   StateArgment iPlusArgments )
	{
		switch(iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
			enabled = true;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			// Only the enemy whose name is the first argument is disabled.
			if( name == (iPlusArgments.Argments[0] as string))
			{
				enabled = false;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
			enabled = false;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
			enabled = false;
			break;
			
		}
	}

	private void SetNextPositionToReach()
	{
		m_vPositionToReach = m_goTarget.transform.position;
		// y is zeroed so the enemy moves and turns only on the horizontal plane.
		m_vDirectionToLook = m_vPositionToReach - transform.position;
		m_vDirectionToLook.y = 0.0f;
	}
}
