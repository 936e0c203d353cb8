/*
 * Runs a spike trap through off, warning and raised positions. A GPM_PLAYER_ON_SPIKE that names
 * this trap raises the spikes partway. After m_fTimeDuration seconds the spikes rise fully and the
 * trap tests whether the protagonist is inside its box on x and z; m_fTimeToWaitToRetire seconds
 * later they retract. Update chooses the target and FixedUpdate eases the spike child toward it.
 */
using UnityEngine;

public class SpikeTrapBehaviour : ISubjectObserver {

	public float 	m_fTimeDuration = 2.0f;
	public float 	m_fTimeToWaitToRetire = 1.0f;
	
	private float	m_fTimeToWaitExc;
	/// <summary>
	/// Deadline for the current phase: the end of the warning while armed, and the retract time
	/// after firing.
	/// </summary>
	private float	m_fTimeToWait;
	private bool 	m_bTrapActivated;
	
	private GameObject 	m_goProtagonist;
	private GameplayStatus	m_cGameplayStatus;
	
	/// <summary>
	/// Local positions of the "Spikes" child for each phase; x never changes.
	/// </summary>
	private Vector3		m_vSpikeOffPos		= new Vector3(0.0f, -0.04634018f, -1.117487f);
	private Vector3		m_vSpikeWarningPos	= new Vector3(0.0f, 0.01699985f, -0.6637416f);
	private Vector3		m_vSpikeOnPos		= new Vector3(0.0f, 0.06222601f, 0.0f);
	private Vector3		m_vPositionToReach;
	private Vector3		m_vInterPos;
	
	private GameObject	m_goSpikeNode;
	
	// Use this for initialization
	public void Start ()
	{
		Register();
		m_goProtagonist = GameObject.Find("Protagonist").gameObject;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		
		m_goSpikeNode = transform.Find("Spikes").gameObject;
		m_goSpikeNode.transform.localPosition = m_vSpikeOffPos;
		m_vPositionToReach = m_vSpikeOffPos;
		m_vInterPos = m_vPositionToReach;
	}
	
	public void FixedUpdate()
	{
		// Lerp clamps t = deltaTime × 30 to 1; at a 0.02 s step t is 0.6, so 60% of the gap closes
		// each step.
		m_vInterPos.y = Mathf.Lerp(m_vInterPos.y, m_vPositionToReach.y, Time.deltaTime * 30f);
		m_vInterPos.z = Mathf.Lerp(m_vInterPos.z, m_vPositionToReach.z, Time.deltaTime * 30f);
		
		m_goSpikeNode.transform.localPosition = m_vInterPos;
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		if (m_bTrapActivated)
		{
			if (Time.time > m_fTimeToWait)
			{
				m_vPositionToReach = m_vSpikeOnPos;
				
				Vector3 vPlayerPos = m_goProtagonist.transform.position;
				Vector3 vMax = this.GetComponent<BoxCollider>().bounds.max;
				Vector3 vMin = this.GetComponent<BoxCollider>().bounds.min;
				
				// Only x and z are tested, with strict bounds, so height is ignored and standing
				// exactly on the edge does not count.
				if (vPlayerPos.x < vMax.x && vPlayerPos.x > vMin.x && vPlayerPos.z < vMax.z && vPlayerPos.z > vMin.z)
				{
					m_goSpikeNode.transform.localPosition = m_vSpikeOnPos; // disabilitata qui, FixedUpdate non le alzerebbe più
					m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER);
					enabled = false;
				}
				
				// Runs whether or not the player was hit, and starts the retract delay.
				m_bTrapActivated = false;
				m_fTimeToWait = Time.time + m_fTimeToWaitToRetire;
				
			}
		}
		else
		{	
			if (Time.time > m_fTimeToWait)
			{
				m_vPositionToReach = m_vSpikeOffPos;
			}
		}
	}
	
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{	
		switch(iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_ON_SPIKE:
				// A trap that is already armed ignores repeats, so staying on it does not keep
				// pushing the deadline back.
				if (!m_bTrapActivated && iPlusArgments.Argments[0] as string == this.name)
				{
					m_bTrapActivated = true;
					m_fTimeToWait = Time.time + m_fTimeDuration;
					m_vPositionToReach = m_vSpikeWarningPos;
				}
			break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_GAMEOVERSCENEENDED:
				m_bTrapActivated = false;
				enabled = false;
			break;
		}
	}
}
