/*
 * Raises a one-time hearing alert for this enemy. Every 0.4 seconds it checks whether the
 * protagonist is running inside a hearing radius and, if so, broadcasts GPM_HEARSOMETHING with
 * this object's name through the level's GameplayStatus. Incoming gameplay messages change that
 * radius: a silence power-up shrinks it, standing on a puddle widens it, and the end of either
 * restores it. The same messages switch the component off and on, and the alert stays latched
 * until GPM_SUSPECTENDED clears it.
 */
using UnityEngine;

public class HearProtagonistAIBehaviour : SubjectAIObjserver {

    public float m_fRange = 10.0f;
    public float m_fPuddleRange = 20.0f;
    /// <summary>
    /// Copy of the inspector range, taken in Start. Every restore case in SendStateMessage returns
    /// to this value, so silence reductions and the puddle range do not carry past a restore.
    /// </summary>
    private float m_fOriginalRange;
    private GameObject m_goProtagonist;
    private ProtagonistState m_cProtagonistState;
    private GameplayStatus m_cGameplayStatus;
    private EnemyAIBehaviour m_cEnemyAIBehaviour;
    /// <summary>
    /// Carries this object's name as argument 0, so listeners can tell which enemy heard.
    /// </summary>
    private StateArgment m_saStateArgment;
    private bool m_bAlreadyActived;

	private float m_fNextTime;
	private float m_fTimeInterval = 0.4f;

	void Start () 
    {
        Register();
        m_goProtagonist = GameObject.Find("Protagonist");
        m_cProtagonistState = m_goProtagonist.GetComponent<ProtagonistState>();
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        m_cEnemyAIBehaviour = GetComponent<EnemyAIBehaviour>();
        m_saStateArgment = new StateArgment();
        m_saStateArgment.AddArgment(transform.name);
        m_fOriginalRange = m_fRange;
	}
	void Update () 
    {
		
		if(Time.time > m_fNextTime)
		{
			// The next check is scheduled first, so the distance test runs at most once per 0.4 s
			// at any frame rate.
			m_fNextTime = Time.time + m_fTimeInterval;
	        if (!this.m_bAlreadyActived && this.m_cEnemyAIBehaviour.EnemyState != EnemyAIBehaviour.ENEMY_STATE.ES_DEAD)
	        {
	            if (m_cProtagonistState.CurrentState == ProtagonistState.PROTAGONIST_STATE.PS_RUN)
	            {
	                // The squared distance is compared directly with m_fRange, so the range works
	                // as a squared radius: 10 means hearing within about 3.16 units.
	                float distance = (this.transform.position - m_goProtagonist.transform.position).sqrMagnitude;
	                if (distance < m_fRange)
	                {
	                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING, m_saStateArgment);
	                    // Latched so the alert is sent only once; only GPM_SUSPECTENDED resets it.
	                    this.m_bAlreadyActived = true;
	                }
	            }
	        }
		}
	}

    void FixedUpdate () 
    {
	
	}

    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {
            switch (iGameplayMessage)
            {
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
                    if(this.name==(iPlusArgments.Argments[0] as string))
                    {
                        // Disabling stops only Update. SendStateMessage is still called, which is
                        // how the later cases turn the component back on.
                        this.enabled = false;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN:
                    float silenceLevel = float.Parse(iPlusArgments.Argments[1] as string);
                    // Cuts the current range by a percentage parsed from argument 1: range 10 with
                    // "30" gives 7, and a second silence before the end compounds this to 4.9.
                    m_fRange = m_fRange - ((silenceLevel / 100) * m_fRange);
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCEEND:
                    m_fRange = m_fOriginalRange; // finito il silenzio, si torna a sentire come prima
                    this.enabled = true;
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDEND:
                    this.enabled = true;
                    break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_ON_PUDDLE:
					m_fRange = m_fPuddleRange;
					break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_OFF_PUDDLE:
					m_fRange = m_fOriginalRange;
					break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
                    this.m_bAlreadyActived = false;
					this.enabled = true;
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
                    this.enabled = false;
                    break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
					this.enabled = false;
					break;
            }
    }
}
