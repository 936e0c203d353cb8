/*
 * Runs a one-second alarm camera effect. Each frame the camera jitters sideways around its
 * starting x. For the first half of that second it eases toward a point 3 units forward in z and 3
 * units lower in y, and for the second half it eases back. Once the time is up, every UpdateState
 * call sends GPM_ENDALLARMPRESENTATION with the argument given to InitState.
 */
using UnityEngine;

public class AllarmGameState : IGameState {
	
	float m_fTimeSnap;
	float m_fAllarmStateDuration = 1.0f;
	
	float m_fCameraX;
	float m_fCameraY;
	
	float m_fShakingValue;
	
	float m_fInitialZValue;
	float m_fZoomedZValue;
	
	float m_fZoomedYValue;
	
	float m_fHalfTime;
	
	float m_fZoomSpeed;
	float m_fZoomValue;

	private Camera m_cMainCamera;
	private Vector3 m_vCurrentCameraPosition;
	
	private GameplayStatus m_cGameplayStatus;
	private StateArgment m_sEnemyName;
	
	public AllarmGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_ALLARM;
	}
	
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("AllarmGameState::Init()");
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		
		// Absolute deadline; UpdateState compares Time.time against it instead of counting frames.
		m_fTimeSnap = Time.time + m_fAllarmStateDuration;
		// Elapsed time since InitState, built up from deltaTime and compared with half the
		// duration (0.5 s) to pick the zoom-in or zoom-out phase.
		m_fHalfTime = 0;

		m_cMainCamera = Camera.main;
		m_vCurrentCameraPosition = m_cMainCamera.transform.position;

		m_fShakingValue = 0.05f;
		m_fZoomSpeed = 6.0f;
		m_fZoomValue = 3;
		
		m_fCameraX = m_cMainCamera.transform.position.x;
		m_fCameraY = m_cMainCamera.transform.position.y;
		
		m_fInitialZValue = m_cMainCamera.transform.position.z;
		
		// Example: a camera at y 10, z -20 gives a zoom target of z -17 and y 7.
		m_fZoomedZValue = m_fInitialZValue + m_fZoomValue;
		
		m_fZoomedYValue = m_fCameraY - m_fZoomValue;
		
		m_sEnemyName = iArgment;
		
	}
	
	public override void UpdateState ()
	{
		if(Time.time < m_fTimeSnap)
		{
			m_fHalfTime += Time.deltaTime;
			// Each frame picks a fresh x within ±0.05 of the starting x, so the jitter never
			// drifts away.
			m_vCurrentCameraPosition.x = Random.Range(m_fCameraX - m_fShakingValue,m_fCameraX+m_fShakingValue);
			if(m_fHalfTime < m_fAllarmStateDuration/2)
			{
				// The factor deltaTime*6 is about 0.1 at 60 fps, so each frame closes roughly 10%
				// of the remaining gap. The camera eases toward the target rather than landing on
				// it.
				m_vCurrentCameraPosition.y = Mathf.Lerp(m_vCurrentCameraPosition.y,m_fZoomedYValue,Time.deltaTime * m_fZoomSpeed);
		        m_vCurrentCameraPosition.z = Mathf.Lerp(m_vCurrentCameraPosition.z,m_fZoomedZValue,Time.deltaTime * m_fZoomSpeed);
			}
			else
			{
				m_vCurrentCameraPosition.y = Mathf.Lerp(m_vCurrentCameraPosition.y,m_fCameraY,Time.deltaTime * m_fZoomSpeed);
		        m_vCurrentCameraPosition.z = Mathf.Lerp(m_vCurrentCameraPosition.z,m_fInitialZValue,Time.deltaTime * m_fZoomSpeed);
			}
			
			m_cMainCamera.transform.position = m_vCurrentCameraPosition;
		}
		else
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION, m_sEnemyName);
		}
	}
	
	public override void UpdateGUIState ()
	{
	}
	
	public override void DeInitState ()
	{
		Utils.Log("AllarmGameState::DeInit()");
	}
}
