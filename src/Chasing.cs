/*
 * Drives an enemy that waits until the player is near and then, every 0.1 s, picks a heading by
 * raycast line of sight. The heading points straight at the player when visible, or else toward a
 * patrol point found by a search that spreads outward from the player. It reports
 * GPM_ENEMYHITPLAYER with its own name when close. Patrol points are objects tagged lvl_p whose
 * names lack sp, gathered once in Start, which also leaves the component disabled.
 */
using UnityEngine;
using System.Collections;

public class Chasing : SubjectAIObjserver
{
	public GameObject m_goTarget;
	private Vector3 m_vPositionToReach = new Vector3();
	private Vector3 m_vCurrentPosition = new Vector3();
    private ArrayList m_aPatrollingPoints = new ArrayList();
	private float m_fTimeNext = 0.0f;
	private float m_fDistanteToHit = 5.0f;
	private float m_fSpeed = 5.0f;
	private Vector3 m_vDirectionToLook = new Vector3(0, 0, 0);
	private bool m_bIsNearEnough = false;
	private GameplayStatus m_cGameplayStatus = null;
	private StateArgment m_saArgment = null;
	public int m_iMaskLayerToSearchPPoints = ~0x100;
	public int m_iMaskLayerToSearchPlayer = ~0x200;
	private float m_fTimeInterval = 0.1f;
	private float m_fDistanceEnough = 500.0f;
	private ArrayList m_aLocalOpenList = new ArrayList();
	private ArrayList m_aLocalOpenListForShortestPath = new ArrayList();
	private ArrayList m_aLocalPivotOpenList = new ArrayList();
	private GameObject goPivot = null;

	void Start()
	{
		Register();
		m_goTarget = GameObject.Find( "Protagonist" );
		// Resetting the masks here overrides any inspector values.
		m_iMaskLayerToSearchPPoints = ~0x100;
		m_iMaskLayerToSearchPlayer = ~0x200;
		GameObject[] goaPossiblePatrollingPoints = GameObject.FindGameObjectsWithTag("lvl_p");
		foreach( GameObject goNow in goaPossiblePatrollingPoints )
		{
			if( !goNow.name.Contains( "sp") )
			{
				m_aPatrollingPoints.Add( goNow );
			}
		}
		m_cGameplayStatus = GameObject.Find( "Level" ).GetComponent<GameplayStatus>();
		enabled = false;
		m_saArgment = new StateArgment();
		// The argument holds this object's name so receivers can tell which enemy hit the player.
		m_saArgment.AddArgment( name );
	}
	
	void Update()
	{
		if( m_cGameplayStatus.CurrentState != GameplayStatus.GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION )
		{
			if( !m_bIsNearEnough )
			{
				float fSquareDistanceBetweenPlayer = (m_goTarget.transform.position - transform.position).sqrMagnitude;
				
				// Squared distance 500 is about 22.4 units; once reached, the flag is never
				// cleared, so chasing continues from then on.
				if( fSquareDistanceBetweenPlayer < m_fDistanceEnough )
				{
					m_bIsNearEnough = true;
				}
			}
			else
			{
				PerformChasing();
			}
		}
	}

	private void PerformChasing()
	{
		if( Time.time > m_fTimeNext )
		{
			m_fTimeNext = Time.time + m_fTimeInterval;
	        SetNextPositionToReach3();
			CanHitThePlayer();
		}

		// Set the position
		transform.position += m_vDirectionToLook.normalized * m_fSpeed * Time.deltaTime;

		// Set the forward vector
		Vector3 vNowForward = transform.forward;
		vNowForward.x = Mathf.Lerp( vNowForward.x, m_vDirectionToLook.x, Time.deltaTime * 30.2f );
		vNowForward.z = Mathf.Lerp( vNowForward.z, m_vDirectionToLook.z, Time.deltaTime * 30.2f );
		// The assignment is skipped when the blended vector is zero.
		if( vNowForward != Vector3.zero )
		    transform.forward = vNowForward;
	}
	
	void CanHitThePlayer()
	{
		float fSquareDistanceBetweenPlayer = (transform.position - m_goTarget.transform.position).sqrMagnitude;
		
		// Squared threshold 5 means about 2.24 units; the message repeats every 0.1 s while in
		// range.
		if( fSquareDistanceBetweenPlayer < m_fDistanteToHit )
		{
			m_cGameplayStatus.SendGameplayMessage( GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER,
												   m_saArgment
												 );
		}
	}
	
	public void StartChasing( GameObject i_goTarget )
	{
	}
	
	public override void SendStateMessage( GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage,
										   GameplayStatus.GAMEPLAYSTATUS iStatus,
										   StateArgment iPlusArgments )
	{
		switch(iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			// Only the enemy named by the first argument stops.
			if( name == (iPlusArgments.Argments[0] as string))
			{
				enabled = false;
			}
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
			enabled = false;
			break;
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
		// A hit or a fall stops this object's AudioSource as well as the component.
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
			GetComponent<AudioSource>().Stop();
			enabled = false;
			break;

		}
	}
	
	/// <summary>
	/// Returns true only when the first collider hit on the ray, within the mask and at any range,
	/// carries the given name, so any nearer collider blocks it; iDrawLine draws the ray green or
	/// red in the editor.
	/// </summary>
	private bool IsReachable( Vector3 iStartPos, Vector3 iEndPos, string iName,
									int iLayerMask, bool iDrawLine )
	{
		bool bIsReachable = false;
		
		Vector3 vDirToCast = iEndPos - iStartPos;
		Ray rObstacleCasting = new Ray( iStartPos, vDirToCast );
		RaycastHit rhInfo;
		if( Physics.Raycast( rObstacleCasting, out rhInfo, Mathf.Infinity, iLayerMask ) )
		{
			if( rhInfo.collider.name == iName )
			{
				if( iDrawLine ) Debug.DrawRay( iStartPos, vDirToCast, Color.green );
				
				bIsReachable = true;
			}
			else
			{
				if( iDrawLine ) Debug.DrawRay( iStartPos, vDirToCast, Color.red );
			}

		}
		else
		{
			if( iDrawLine ) Debug.DrawRay( iStartPos, vDirToCast, Color.red );
		}

		return bIsReachable;
	}

	private void SetNextPositionToReach3()
	{
		goPivot = m_goTarget;
		
		Vector3 vPositionTransform = transform.position;
		// Rays from the enemy start at height 2.1, while its own y is left untouched.
		vPositionTransform.y = 2.1f;
		if( IsReachable( vPositionTransform, m_goTarget.transform.position, "Protagonist", m_iMaskLayerToSearchPlayer, true ))
		{
			m_vPositionToReach = m_goTarget.transform.position;
			m_vDirectionToLook = m_vPositionToReach - transform.position;
			m_vDirectionToLook.y = 0.0f;
		}
		else 
		{
			// Otherwise a search runs. Each round adds to the open list every patrol point visible
			// from the current pivot, starting with the player. If any open point is visible from
			// the enemy, the nearest of those becomes the goal; otherwise the nearest unvisited
			// open point becomes the next pivot and the round repeats.
			bool bIAmGoodGuy = false;
			int iSafeExit = 0;
			m_aLocalOpenList.Clear();
			m_aLocalOpenListForShortestPath.Clear();
			m_aLocalPivotOpenList.Clear();
			while( !bIAmGoodGuy )
			{
				foreach( GameObject goNowPPoints in m_aPatrollingPoints )
				{
					if( !m_aLocalOpenList.Contains( goNowPPoints ) )
					{
						if( IsReachable( goPivot.transform.position,
										 goNowPPoints.transform.position, 
										 goNowPPoints.name,
										 m_iMaskLayerToSearchPPoints,
										 true ) )
						{
							m_aLocalOpenList.Add( goNowPPoints );
						}
					}
				}
				float fWinnerDistance = 0;
				foreach( GameObject goNow in m_aLocalOpenList )
				{
					if( IsReachable( vPositionTransform,
									 goNow.transform.position, 
									 goNow.name,
										m_iMaskLayerToSearchPPoints,
										true ) )
					{
						bIAmGoodGuy = true;
						// Points are gathered across all open entries before choosing, so the
						// choice below sees every visible one.
						m_aLocalOpenListForShortestPath.Add( goNow );
					}

				}
				if( bIAmGoodGuy )
				{
					// Only points within squared distance 10000, 100 units from the ray origin,
					// can win; if none does, goPivot keeps its previous value.
					fWinnerDistance = 10000;
					foreach( GameObject goNow in m_aLocalOpenListForShortestPath )
					{
						Vector3 vDirToPlayer = vPositionTransform - goNow.transform.position;
				    	float fSquareDistanceBetweenPlayer = vDirToPlayer.sqrMagnitude;
					    if( fSquareDistanceBetweenPlayer < fWinnerDistance )
					    {
					    	goPivot = goNow;
					    	fWinnerDistance = fSquareDistanceBetweenPlayer;
					    }
					}

					// bIAmGoodGuy being set ends the loop after this round.
					m_vPositionToReach = goPivot.transform.position;
					m_vDirectionToLook = m_vPositionToReach - transform.position;
					m_vDirectionToLook.y = 0.0f;
				}
				else {
					fWinnerDistance = 10000;
					foreach( GameObject goNow in m_aLocalOpenList )
					{
		
						if( !m_aLocalPivotOpenList.Contains( goNow ) )
						{
							Vector3 vDirToPlayer = vPositionTransform - goNow.transform.position;
							float fSquareDistanceBetweenPlayer = vDirToPlayer.sqrMagnitude;
							if( fSquareDistanceBetweenPlayer < fWinnerDistance )
							{
								goPivot = goNow;
								fWinnerDistance = fSquareDistanceBetweenPlayer;
							}
						}
					}
					// Recording the pivot keeps it from being chosen again, so each round moves
					// the search to a new point.
					m_aLocalPivotOpenList.Add( goPivot );
				}


				iSafeExit++;

				// After 100 rounds without a point visible from the enemy, the method returns and
				// the enemy keeps its previous heading.
				if( iSafeExit >= 100 )
				{
					return;
				}
			}
		}
	}
}
