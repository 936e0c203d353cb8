/*
 * Moves an object around a closed loop of waypoints at constant speed and pauses at each one. It
 * starts only after GPM_ENDLEVELPRESENTATION. Start aims at the first waypoint and disables the
 * component, so Update does not run until the message enables it again.
 */
using UnityEngine;

public class FlyPlaneBehaviour : ISubjectObserver {
	
	
	public float 		m_fSpeed = 1.0f;
	public GameObject[] m_aPath;
	/// <summary>
	/// Pause in seconds for each waypoint; it needs at least as many entries as m_aPath.
	/// </summary>
	public float[]		m_aPathTime;
	
	private bool 		m_bIsActive;
	private float		m_fTimeToWait;
	
	private Vector3 	m_vDirectionToGo;
	
	private int  		m_iCurrentIndex;
	
	private bool 		m_bPositionReached;
	
	
	// Use this for initialization
	void Start () 
	{
		Register();
		
		m_vDirectionToGo = m_aPath[m_iCurrentIndex].transform.position - transform.position;
		m_vDirectionToGo.Normalize();
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_bIsActive)
		{
		
			PerformTranslation();
		}
	}
	
	
	private void PerformTranslation()
	{
		if (!m_bPositionReached)
		{
			transform.Translate((m_vDirectionToGo * Time.deltaTime * m_fSpeed), Space.World);
			// A waypoint counts as reached within a squared distance of 0.5, about 0.71 units;
			// after the last waypoint the index wraps to 0.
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
				// The pause is read for the next waypoint, not the one just reached: arriving at
				// waypoint 2 waits m_aPathTime[3] seconds.
				m_fTimeToWait = m_aPathTime[m_iCurrentIndex] + Time.time;
			}
			
		}
		
		// This also runs while moving; the deadline is then in the past, so the flag stays false.
		if (Time.time > m_fTimeToWait)
		{
			m_bPositionReached = false;
		}
		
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
		}
	}
}
