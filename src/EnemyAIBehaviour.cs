/*
 * Base enemy component that holds shared state and relays gameplay messages to subscribed AI
 * subjects. Start looks up the protagonist and the level's GameplayStatus by object name, and
 * derived classes use these after calling base.Start. SendStateMessage forwards each message to
 * every registered SubjectAIObjserver, replacing the incoming status with
 * GameplayStatus.CurrentState. Derived classes call it after their own handling, so subjects see
 * the enemy's already updated state.
 */
using UnityEngine;
using System.Collections;

public class EnemyAIBehaviour: ISubjectObserver
{
    public float m_fAllarmCatchRange = 500.0f;

    protected ArrayList m_aAISubjects = new ArrayList();
    public EnemyAIBehaviour()
    {
    }

    public enum ENEMY_STATE
    {
        ES_NORMAL,
        ES_WALKING,
        ES_ATTACKING, 
        ES_CHASING,
        ES_HITTEN,
        ES_SCREAM,
        ES_DEAD,
        ES_DEAD_EXPLOTION,
        ES_PLAYERDEAD,
        ES_ENEMYSTAY,
		ES_SLEEP,
		ES_SUSPECT
    }

    /// <summary>
    /// Stays ES_NORMAL, the first enum value, until a derived class's Start sets it.
    /// </summary>
    protected ENEMY_STATE m_enEnemyState;

    public ENEMY_STATE EnemyState {get{return m_enEnemyState;} set{m_enEnemyState = value;}}

    private ENEMY_LOOKDIRECTION m_enLookDirection;

    public ENEMY_LOOKDIRECTION LookDirection {get{return m_enLookDirection;} set{m_enLookDirection = value;}}

    protected GameObject m_goProtagonist;
    protected GameplayStatus m_cGameplayStatus;

    protected float m_fTimeToReach;
    public enum ENEMY_LOOKDIRECTION
    {
        ELD_UP,
        ELD_DOWN,
        ELD_LEFT,
        ELD_RIGHT
    }
    
    public enum ENEMY_MESSAGE_TYPE
    {
        MT_TARGETDETECTED
    }

    public bool m_bIsSleeping = false;

    protected bool m_bStartDeadAnimation = false;

    protected float m_fHitAnimationDuration = 0.1f;
	
    // Use this for initialization
    public virtual void Start()
    {
		m_goProtagonist = GameObject.Find("Protagonist");
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        Register();
	}
	
    // Update is called once per frame
    public virtual void Update()
    {

    }

    public void RegisterAISubject(SubjectAIObjserver iSubject)
    {
        // There is no duplicate check, so a subject registered twice receives every message twice.
        m_aAISubjects.Add(iSubject);
    }

    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus,StateArgment iPlusArgments)
    {
        foreach (SubjectAIObjserver l_cSubject in m_aAISubjects) 
        {
            l_cSubject.SendStateMessage(iGameplayMessage,m_cGameplayStatus.CurrentState,iPlusArgments);
        }
    }

}
