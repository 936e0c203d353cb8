/*
 * Swings an axe about its z axis between about -45 and 45 degrees once the level presentation
 * ends. It stops and reports a hit when its blade collider touches the protagonist's collider.
 * Start caches the objects it needs, FixedUpdate drives the swing and the hit check, and only
 * SendStateMessage sets the active flag and the start time.
 */
using UnityEngine;

public class AxeOscillationBehaviour : ISubjectObserver {
	
	

	public float m_fSpeed = 40;
	public bool m_bInverted;
	public float m_bDelaySec;
	
	private float m_fHitRange = 5f;
	private float m_fMaxPoint;
	private float m_fMinPoint;
	/// <summary>
	/// Earliest time the swing may begin; set from the delay when GPM_ENDLEVELPRESENTATION arrives.
	/// </summary>
	private float m_fNextTime;
	
	private bool m_bClockWise;
	private bool m_bActive;
	
	private Vector3 m_vRotationVec = new Vector3(0.0f, 0.0f, 1.0f);
	private Quaternion m_qRotation;
	
	private GameObject m_goHitPoint;
	private GameObject m_goProtagonist;
	
	private GameplayStatus m_cGameplayStatus;
	
	private BoxCollider m_boxCollider;
	
	
	// Use this for initialization
	void Start ()
	{
		Register();
		
		m_fMaxPoint = 45.0f;
		m_fMinPoint = -45.0f;
		
		m_qRotation = transform.rotation;
		
		m_goProtagonist = GameObject.Find("Protagonist");
		m_goHitPoint = transform.Find("ascia").transform.Find("AxeHit").gameObject;
		
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		
		m_boxCollider = transform.FindChild("ascia").GetComponent<BoxCollider>();
		
		if (m_bInverted)
		{
			// An inverted axe starts by swinging toward -45 instead of +45.
			m_bClockWise = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
	
	}
	
	public void FixedUpdate ()
	{
		if (m_bActive && Time.time > m_fNextTime)
		{			
			if (!m_bClockWise)
			{
				// Lerp clamps t to 0..1 and closes that fraction of the remaining gap each step; a
				// 0.02 s step at speed 40 gives t = 0.8, so from 1 the angle goes to 1 + 0.8 × 44
				// = 36.2.
				m_vRotationVec.z = Mathf.Lerp(m_vRotationVec.z, m_fMaxPoint, Time.deltaTime * m_fSpeed);
			}
			else
			{
				m_vRotationVec.z = Mathf.Lerp(m_vRotationVec.z, m_fMinPoint, Time.deltaTime * m_fSpeed);
			}
			
			// The direction flips at 40, short of the 45 target, because the lerp only approaches
			// its target and might never reach it.
			if (!m_bClockWise && m_vRotationVec.z > 40.0f)
			{
				m_bClockWise = true;
			}
			else if (m_bClockWise && m_vRotationVec.z < -40.0f)
			{
				m_bClockWise = false;
			}
			
			// Setting eulerAngles replaces the whole rotation, so any x and y tilt read in Start
			// is lost and only the z swing remains.
			m_qRotation.eulerAngles = m_vRotationVec;
			transform.rotation = m_qRotation;
			
			CheckForHitPlayer();
		}
	}
	
	
	private void CheckForHitPlayer()
	{
		if (m_boxCollider.bounds.Intersects(m_goProtagonist.transform.GetComponent<BoxCollider>().bounds))
		{
			// Clearing the flag stops the swing, so the hit message is not sent again on later
			// steps.
			m_bActive = false;
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER);
		}
	}
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch(iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
				m_bActive = true;
				m_fNextTime = Time.time + m_bDelaySec;
			
			break;
		}
	}
	
	
}
