/*
 * Level-intro cutscene. The camera starts above EndPoint and flies through each
 * "middle_point"-tagged position, then StartCameraPoint, while the protagonist walks to
 * StartPoint. After that the camera eases to the in-game camera's original position. InitState
 * builds a waypoint queue that checkNewCameraPoint pops into m_vTargetStart, and UpdateState
 * advances the camera phases and the walk each frame. Once all three phases are done the state is
 * marked ended, and every later update sends GPM_ENDLEVELPRESENTATION.
 */
using UnityEngine;
using System.Collections;

public class PresentationLevelGameState : IGameState
{
	// Variables
	private Camera m_cMainCamera;
	private Vector3 m_vTargetStart;
	private Vector3 m_vTargetProtagonist;
	private Vector3 m_vTargetEnd;
	private Vector3 m_vCurrentCameraPosition;
	private Vector3 m_vPlayCameraPosition;
	private float m_fCameraYSpeed;
	private float m_fCameraXSpeed;
	private float m_fCameraZSpeed;
	private float m_fMinDistance;
	private float m_fYHeight;
	private GameObject m_goProtagonist;
	private float m_fSpeed = 2.0f;
	private GameObject m_goProtagonistAn;
	private Vector3 m_vDirection;
	/// <summary>
	/// Waypoint queue of boxed Vector3 positions; checkNewCameraPoint takes from the front.
	/// </summary>
	private ArrayList m_aTargets;
	private bool m_bCameraTransitionEnded;
	private bool m_bPlayerTransitionEnded;
	private bool m_bCameraPlayPositionEnded;
	private GameplayStatus m_cGameplayStatus;
	// Constructor
	public PresentationLevelGameState()
	{
		m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_PRESENTATIONLEVEL;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	public override void InitState(StateArgment iArgment)
	{
		Utils.Log("PresentationLevelGameState::Init()");
		// Camera's variables
		m_cMainCamera = Camera.main;
		// Targets
		m_aTargets = new ArrayList();
		GameObject[] goTargets = GameObject.FindGameObjectsWithTag("middle_point");
		foreach(GameObject goTarget in goTargets)
			m_aTargets.Add(goTarget.transform.position);
		// Appended after the tagged points, so StartCameraPoint is always the last waypoint.
		m_aTargets.Add(GameObject.Find("StartCameraPoint").transform.position);
		// Loads the first waypoint before any update runs. With no tagged points, this is
		// StartCameraPoint itself and the queue is left empty.
		checkNewCameraPoint();
		m_vTargetProtagonist = GameObject.Find("StartPoint").transform.position;
		m_vTargetEnd = GameObject.Find("EndPoint").transform.position;
		m_vPlayCameraPosition = Camera.main.GetComponent<DefaultInGameCamera>().OriginalPosition;
		// The fly-through begins at EndPoint's x and z, at a fixed height of 10.
		m_vCurrentCameraPosition = m_vTargetEnd;
		m_vCurrentCameraPosition.y = 10;
		m_cMainCamera.transform.position = m_vCurrentCameraPosition;
		m_fCameraYSpeed = 0.5f;
		m_fCameraXSpeed = 1.0f;
		m_fCameraZSpeed = 1.0f;
		m_fMinDistance = 2.0f;
		m_fYHeight = 1.0f;
		m_bIsStatusEnded = false;
		m_bCameraPlayPositionEnded = false;
		// Player's variables
		m_goProtagonist = GameObject.Find("Protagonist");
		m_vDirection = m_vTargetProtagonist - m_goProtagonist.transform.position;
		m_vDirection.y = 0.0f;
		m_vDirection.Normalize();
		m_goProtagonistAn = m_goProtagonist.transform.Find("PALADINO").gameObject;
	}
	public override void UpdateState()
    {
        if (!m_bIsStatusEnded)
        {
            if (!m_bCameraTransitionEnded)
            {
                m_vCurrentCameraPosition.x = Mathf.Lerp(m_vCurrentCameraPosition.x, m_vTargetStart.x, Time.deltaTime * m_fCameraXSpeed);
                m_vCurrentCameraPosition.z = Mathf.Lerp(m_vCurrentCameraPosition.z, m_vTargetStart.z, Time.deltaTime * m_fCameraZSpeed);
                // Height comes from the y of a spherical interpolation between the two positions,
                // scaled by m_fYHeight (1.0), while x and z ease linearly.
                m_vCurrentCameraPosition.y = Vector3.Slerp(m_vCurrentCameraPosition, m_vTargetStart, Time.deltaTime * m_fCameraYSpeed).y * m_fYHeight;
                m_cMainCamera.transform.position = m_vCurrentCameraPosition;
                // Horizontal distance only. Under 2 units, checkNewCameraPoint either loads the
                // next waypoint and returns false (keep flying) or finds the queue empty and
                // returns true (phase done). For example, camera (3,10,4) and target (1,2,4) give
                // d = 2, which is not below 2, so flying continues.
                float d = Mathf.Sqrt((m_vCurrentCameraPosition.x - m_vTargetStart.x) * (m_vCurrentCameraPosition.x - m_vTargetStart.x) + (m_vCurrentCameraPosition.z - m_vTargetStart.z) * (m_vCurrentCameraPosition.z - m_vTargetStart.z));
                if (d < m_fMinDistance && checkNewCameraPoint())
                    m_bCameraTransitionEnded = true;
            }
            else if(!m_bCameraPlayPositionEnded && m_bPlayerTransitionEnded)
            {
            	// Runs only after both the fly-through and the walk are done. A factor of
            	// deltaTime*3 eases quickly, and the phase ends under 0.01 units of horizontal
            	// distance; y is not tested.
            	m_vCurrentCameraPosition = Vector3.Lerp(m_vCurrentCameraPosition, m_vPlayCameraPosition, Time.deltaTime * 3.0f);
                m_cMainCamera.transform.position = m_vCurrentCameraPosition;
                float d = Mathf.Sqrt((m_vCurrentCameraPosition.x - m_vPlayCameraPosition.x) * (m_vCurrentCameraPosition.x - m_vPlayCameraPosition.x) + (m_vCurrentCameraPosition.z - m_vPlayCameraPosition.z) * (m_vCurrentCameraPosition.z - m_vPlayCameraPosition.z));
                if(d < 0.01f)
                	m_bCameraPlayPositionEnded = true;
            }
			// The walk advances every frame regardless of the camera phase, so it can finish
			// before or after the fly-through.
			PerformProtagonistWalking();
        }
    	else
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION, null);
    	// Evaluated after the update, so the ended flag is set on the frame the last phase
    	// completes and the message starts on the next frame.
    	if (m_bCameraTransitionEnded && m_bPlayerTransitionEnded && m_bCameraPlayPositionEnded)
            m_bIsStatusEnded = true;
    }
    private void PerformProtagonistWalking()
    {
		// Stops 2 units short of StartPoint. The direction was fixed in InitState, so the path is
		// a straight line.
		if(Vector3.Distance(m_goProtagonist.transform.position, m_vTargetProtagonist) > 2.0f)
		{
			m_goProtagonist.transform.position += m_vDirection * m_fSpeed * Time.deltaTime;
			m_goProtagonist.transform.forward = m_vDirection;
			m_goProtagonistAn.GetComponent<Animation>().CrossFade("sneak");
		}
		else
		{
			m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
            // Re-read here so the final camera phase targets the value current when the walk ends,
            // not the one captured in InitState.
            m_vPlayCameraPosition = Camera.main.GetComponent<DefaultInGameCamera>().OriginalPosition;
			m_bPlayerTransitionEnded = true;
		}
	}
	public override void UpdateGUIState()
	{
	}
	public override void DeInitState()
	{
		Utils.Log("PresentationLevelGameState::DeInit()");	
	}
	/// <summary>
	/// Set new camera destination, if not exists more destinations return true
	/// </summary>
	/// <returns></returns>
	public bool checkNewCameraPoint()
	{
		// Returns false whenever a waypoint was loaded. It returns true only when the queue is
		// already empty, and in that case m_vTargetStart is left unchanged.
		if(m_aTargets.Count > 0)
		{
			m_vTargetStart = (Vector3)m_aTargets[0];
			m_aTargets.RemoveAt(0);
			return false;
		}
		return true;
	}
}
