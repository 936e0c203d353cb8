/*
 * Works like the animated hit feedback but plays a particle system over the enemy named in
 * GPM_PLAYERHITENEMY, and hides the renderer one second later.
 */
using UnityEngine;

public class HitEnemyFeedbackParticle : ISubjectObserver 
{
	
	private float m_fAnCurrentTime;
	private Vector3 m_vPosition;
	private float m_fAnDuration = 1f;
	
	// Use this for initialization
	void Start () 
	{
		Register();
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.time > m_fAnCurrentTime)
			renderer.enabled = false;
	}
	
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch(iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			renderer.enabled = true;
			// Finds the enemy by the name passed as the first argument; the height is fixed at 2.
			m_vPosition = GameObject.Find(iPlusArgments.Argments[0] as string).transform.position;
			m_vPosition.y = 2.0f;
			transform.position = m_vPosition;
			
			m_fAnCurrentTime = Time.time + m_fAnDuration;
			particleSystem.Play();
			break;
		}
	}
}
