/*
 * Flies a spiked bomb around a looped waypoint path while it pulses in size and spins. It sends
 * GPM_SPIKEBOMBHITPLAYER with its own name whenever the protagonist comes within m_fRadius. It
 * stays disabled until GPM_ENDLEVELPRESENTATION, and either spike-hit message stops it again. Each
 * Update moves, then checks the hit, then animates.
 */
using UnityEngine;

public class FlyingBombBehaviour : ISubjectObserver {
	

	public float 		m_fSpeed = 1.0f;
	public float		m_fRadius = 5.0f;
	public GameObject[] m_aPath;
	public float[]		m_aPathTime;
	
	private bool 		m_bIsActive;
	private float		m_fTimeToWait;
	
	private Vector3 	m_vDirectionToGo;
	
	private int  		m_iCurrentIndex;
	
	private bool 		m_bPositionReached;
	
	private GameObject	m_goProtagonist;
	/// <summary>
	/// Built once in Start and holds this object's name, so receivers can tell which bomb hit the
	/// player.
	/// </summary>
	private StateArgment	m_saStateArgment;
	private GameplayStatus	m_cGameplayStatus;
	
	private Vector3		m_vScale;
	// Use this for initialization
	void Start () 
	{
		Register();
		
		m_vDirectionToGo = m_aPath[m_iCurrentIndex].transform.position - transform.position;
		m_vDirectionToGo.Normalize();
		enabled = false;
		
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_goProtagonist = GameObject.Find("Protagonist");
		
		m_saStateArgment = new StateArgment();
		m_saStateArgment.AddArgment(this.name);
		
		m_vScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_bIsActive)
		{		
			PerformTranslation();
			
			PerformCollision();
			
			PerformIdleAnimation();	
		}
	}
	
	private void PerformCollision()
	{
		float fDist = (m_goProtagonist.transform.position - transform.position).sqrMagnitude;
		// Compares squared distances to avoid a square root; with the default radius 5, the player
		// is hit when the squared distance is under 25.
		if (fDist < m_fRadius * m_fRadius)
		{
			// Sent on every frame the player stays inside the radius, until a stop message
			// arrives.
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEBOMBHITPLAYER, m_saStateArgment);
		}
	}
	
	private void PerformTranslation()
	{
		if (!m_bPositionReached)
		{
			transform.position += m_vDirectionToGo * Time.deltaTime * m_fSpeed;
			// Uses the same waypoint logic as the plane: a waypoint is reached within about 0.71
			// units, the index wraps, and the pause is read for the next waypoint.
			if ((transform.position - m_aPath[m_iCurrentIndex].transform.position).sqrMagnitude < 0.5f)
			{
				m_iCurrentIndex++;
				if (m_iCurrentIndex >= m_aPath.Length)
				{
					m_iCurrentIndex = 0;
				}
			
				m_vDirectionToGo = m_aPath[m_iCurrentIndex].transform.position - transform.position;
				m_vDirectionToGo.Normalize();
				m_bPositionReached = true;
				m_fTimeToWait = m_aPathTime[m_iCurrentIndex] + Time.time;
			}
			
		}
		
		if (Time.time > m_fTimeToWait)
		{
			m_bPositionReached = false;
		}
		
	}
	
	private void PerformIdleAnimation()
	{
		// sin² runs from 0 to 1, so the scale runs from 0.1 to 0.2 and back once every π seconds;
		// this replaces the object's own scale.
		float fVal = Mathf.Sin(Time.time);
		fVal = fVal * fVal;
		fVal = fVal + 1;
		fVal = fVal * 0.1f;
		
		m_vScale.x = fVal;
		m_vScale.y = fVal;
		m_vScale.z = fVal;
		
		transform.localScale = m_vScale;
		// Turns one degree about its own up axis each frame, so the spin rate follows the frame
		// rate.
		transform.Rotate(Vector3.up);
	}
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{	
		switch(iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
				enabled = true;
				m_bIsActive = true;
			break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEBOMBHITPLAYER:
				enabled = false;
				m_bIsActive = false;
			break;
		}
	}
}
