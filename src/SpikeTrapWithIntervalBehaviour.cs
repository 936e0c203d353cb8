/*
 * Drives a spike trap through a four-state cycle (off, warning rising, on, warning lowering),
 * which begins only once SendStateMessage receives GPM_ENDLEVELPRESENTATION. Each FixedUpdate
 * first eases the spike node toward a target local position, then moves to the next state once the
 * current deadline has passed. While the trap is on, it tests the protagonist's x and z against
 * the box collider bounds and reports a hit to GameplayStatus. After a hit, the component disables
 * itself, and a hit message received from elsewhere disables it too.
 */
using UnityEngine;

public class SpikeTrapWithIntervalBehaviour : ISubjectObserver
{
    private enum SPIKESTATE
    {
        SS_ON,
        SS_OFF,
        SS_WARNING_ON,
        SS_WARNING_OFF
    }

    public bool m_bStartOff = false;
    public float m_fOffTime = 2.0f;
    public float m_fOnTime = 2.0f;
    public float m_fWarningTime = 1.0f;

    private bool m_bStart = false;

    private float m_fNextOnTime;
    private float m_fNextOffTime;
    private float m_fNextWarningTime;

    private GameObject m_goProtagonist;
    private GameObject m_goSpikeNode;
    private GameplayStatus m_cGameplayStatus;

    private Vector3 m_vSpikeOffPos = new Vector3(0.0f, -0.04634018f, -1.117487f);
    private Vector3 m_vSpikeWarningPos = new Vector3(0.0f, 0.01699985f, -0.6637416f);
    private Vector3 m_vSpikeOnPos = new Vector3(0.0f, 0.06222601f, 0.0f);

    private SPIKESTATE m_enCurrentState = SPIKESTATE.SS_OFF;

    private Vector3 m_vPositionToReach;

    private Vector3 m_vInterPos;

	// Use this for initialization
	void Start()
    {
        Register();

        // Both scene objects are found by name, as is the child named Spikes, so all three must
        // exist when Start runs.
        m_goProtagonist = GameObject.Find("Protagonist");
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        
        m_goSpikeNode = transform.Find("Spikes").gameObject;
        if (m_bStartOff)
        {
            m_enCurrentState = SPIKESTATE.SS_OFF;
            m_goSpikeNode.transform.localPosition = m_vSpikeOffPos;
        }
        else
        {
            m_enCurrentState = SPIKESTATE.SS_ON;
            m_goSpikeNode.transform.localPosition = m_vSpikeOnPos;
        }
        // The target and interpolated positions begin at the snapped pose, so the first
        // FixedUpdate does not move the spikes.
        m_vPositionToReach = m_goSpikeNode.transform.localPosition;
        m_vInterPos = m_vPositionToReach;
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    public void FixedUpdate()
    {
        // Only y and z are eased, and x keeps its starting value. For example, a 0.02 step gives a
        // factor of 0.6, so each step closes 60% of the remaining gap.
        m_vInterPos.y = Mathf.Lerp(m_vInterPos.y, m_vPositionToReach.y, Time.deltaTime * 30.0f);
        m_vInterPos.z = Mathf.Lerp(m_vInterPos.z, m_vPositionToReach.z, Time.deltaTime * 30.0f);
        m_goSpikeNode.transform.localPosition = m_vInterPos;

        // Easing runs even before the start message arrives, but state changes wait for m_bStart.
        if (m_bStart)
        {
            switch (m_enCurrentState)
            {
                case SPIKESTATE.SS_OFF :
                    if (Time.time > m_fNextOffTime)
                    {
                        // The sound plays when the spikes start rising and again when they come
                        // fully up, but not while they go down.
                        GetComponent<AudioSource>().Play();
                        m_fNextWarningTime = Time.time + m_fWarningTime;
                        m_enCurrentState = SPIKESTATE.SS_WARNING_ON;
                        m_vPositionToReach = m_vSpikeWarningPos;
                    }
                    break;
                case SPIKESTATE.SS_WARNING_ON :
                    if (Time.time > m_fNextWarningTime)
                    {
                        GetComponent<AudioSource>().Play();
                        m_fNextOnTime = Time.time + m_fOnTime;
                        m_enCurrentState = SPIKESTATE.SS_ON;
                        m_vPositionToReach = m_vSpikeOnPos;
                    }
                    break;
                case SPIKESTATE.SS_ON :
                    if (Time.time > m_fNextOnTime)
                    {
                        m_fNextWarningTime = Time.time + m_fWarningTime;
                        m_enCurrentState = SPIKESTATE.SS_WARNING_OFF;
                        m_vPositionToReach = m_vSpikeWarningPos;
                    }
                    // The hit test runs on every step spent in the on state, including the step
                    // that leaves it. It ignores height, so any point inside the collider's x-z
                    // footprint counts.
                    Vector3 vPlayerPos = m_goProtagonist.transform.position;
                    Vector3 vMax = GetComponent<BoxCollider>().bounds.max;
                    Vector3 vMin = GetComponent<BoxCollider>().bounds.min;
                    if ((vPlayerPos.x < vMax.x && vPlayerPos.x > vMin.x) && (vPlayerPos.z < vMax.z && vPlayerPos.z > vMin.z))
                    {
                        m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER, null);
                        // Disabling stops FixedUpdate, so the hit message is sent only once.
                        this.enabled = false;
                    }
                    break;
                case SPIKESTATE.SS_WARNING_OFF :
                    if (Time.time > m_fNextWarningTime)
                    {
                        m_fNextOffTime = Time.time + m_fOffTime;
                        m_enCurrentState = SPIKESTATE.SS_OFF;
                        m_vPositionToReach = m_vSpikeOffPos;
                    }
                    break;
            }
        }
    }

    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {
        switch (iGameplayMessage)
        {
            // Only the deadline for the starting state is set. For example, with m_bStartOff false
            // and m_fOnTime 2, the spikes stay up until two seconds after this message.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
                m_bStart = true;
                if (m_bStartOff)
                {
                    m_fNextOffTime = Time.time + m_fOffTime;
                }
                else
                {
                    m_fNextOnTime = Time.time + m_fOnTime;
                }
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
                this.enabled = false;
                break;
        }
    }
}
