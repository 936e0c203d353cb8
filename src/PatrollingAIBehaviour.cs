/*
 * Walks an enemy along a list of checkpoint objects, either looping or going back and forth, and
 * pauses at each for the matching entry of m_PatrolPathTiming. It announces arriving at and
 * leaving each checkpoint through GameplayStatus, so the enemy's state can switch between standing
 * and walking. The component starts disabled and is switched on and off by gameplay messages; only
 * while it is enabled does Update drive PerformWalking.
 */
using System;
using UnityEngine;

public class PatrollingAIBehaviour : SubjectAIObjserver {
     
    public bool m_Loop = true;
    public float m_fSpeed = 2;
    public GameObject[] m_PatrolPath;
    /// <summary>
    /// Indexed with the same step as m_PatrolPath, so it needs an entry for every checkpoint.
    /// </summary>
    public float[] m_PatrolPathTiming;
    private bool m_Backward;
    private int m_PatrolPathLenght;
    private int m_PatrolCurrentStep;
    private GameObject m_PatrolCheckPoint;
    /// <summary>
    /// Compared with a squared distance, so a checkpoint counts as reached within about 2.24 units.
    /// </summary>
    private float m_DistanceLimit = 5;
    private TimeCountManager m_tcmTimeManager;
    private Vector3 m_vDirectionToLook = new Vector3(0,0,0);
    private Vector3 m_vCurrentPosition;
    private float m_vOriginalYPosition;
    private float m_fTimeToWait;
    private bool m_bAlreadySetted;
    private bool m_bWarningEnded;
    private EnemyAIBehaviour m_enAIBehaviour;
    private GameplayStatus m_cGameplayStatus;
    private StateArgment m_saStateArgment = new StateArgment();




    public Vector3 DirectionToLook
    {
        get
        {
            return m_vDirectionToLook;
        }
        set
        {
            m_vDirectionToLook = value;
        }

    }
    
    public void Start()
    {
        m_saStateArgment.AddArgment(this.name);
        Register();
        m_vCurrentPosition = this.transform.position;
        m_vOriginalYPosition = this.transform.position.y;
        m_PatrolPathLenght = m_PatrolPath.Length;
        if (m_PatrolPath.Length > 0)
        {
            m_PatrolCheckPoint = m_PatrolPath[m_PatrolCurrentStep];
            m_vDirectionToLook = m_PatrolCheckPoint.transform.position - this.transform.position;
            m_vDirectionToLook.Normalize();
			// The first departure also waits for this time, and sends no leave message because
			// m_bAlreadySetted is still false.
			m_fTimeToWait = m_PatrolPathTiming[m_PatrolCurrentStep];
        }
        m_enAIBehaviour = GetComponent<EnemyAIBehaviour>();
        m_tcmTimeManager = new TimeCountManager();
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();

		// Starts disabled; GPM_ENDLEVELPRESENTATION is what first turns patrolling on.
		this.enabled = false;

    }
	public void Update()
	{
		// An enemy with an empty path never walks, and Start also skips setting up a checkpoint in
		// that case.
		if (m_enAIBehaviour.EnemyState != EnemyAIBehaviour.ENEMY_STATE.ES_DEAD && m_PatrolPath.Length > 0)
		{
			PerformWalking();
		}
	}
    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {
        switch (iGameplayMessage)
        {
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
				this.enabled = true;
				break;
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
				this.enabled = false;
				break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR:
                this.enabled = false;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER:
				// Patrolling resumes only if the enemy is standing or walking, so one that is
				// chasing or dead stays stopped.
				if(this.GetComponent<EnemyAIBehaviour>().EnemyState == EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY || this.GetComponent<EnemyAIBehaviour>().EnemyState == EnemyAIBehaviour.ENEMY_STATE.ES_WALKING)
                this.enabled = true;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
                if((iPlusArgments.Argments[0] as string)==this.name)
                {
                    this.enabled = false;
                }
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
                break;
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			if((iPlusArgments.Argments[0] as string) == this.name)
			{
				this.enabled = false;
			}
			break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
					this.enabled = false;
					break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
				this.enabled = false;
					break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED:
					
					break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
					this.enabled = true;
					break;
        }
    }
    public void PerformWalking()
    {
            if (m_tcmTimeManager.TimePassed > m_fTimeToWait || m_bWarningEnded)
            {
                // If m_bAlreadySetted is still true, the enemy has been waiting at a checkpoint
                // and this is its first moving frame, so the leave message is sent once.
                if (m_bAlreadySetted)
                {
                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE, m_saStateArgment);
                }
                m_bAlreadySetted = false;
                // The direction is normalised, so the enemy covers m_fSpeed units per second, with
                // its height held at its starting y.
                m_vCurrentPosition += m_vDirectionToLook * m_fSpeed * Time.deltaTime;
                m_vCurrentPosition.y = m_vOriginalYPosition;
                this.transform.position = m_vCurrentPosition;

                Vector3 fwd = transform.forward;
                // Turns the facing toward the walking direction. At 60 fps the lerp factor is
                // about 0.5, so half of the remaining x and z gap closes each frame.
                fwd.x = Mathf.Lerp(fwd.x, m_vDirectionToLook.x, Time.deltaTime * 30.2f);
                fwd.z = Mathf.Lerp(fwd.z, m_vDirectionToLook.z, Time.deltaTime * 30.2f);
                transform.forward = fwd;
            }

            if (IsNearToCheckPoint())
            {
                if (!m_bAlreadySetted)
                {
                    // Sets the wait deadline once per arrival: the current TimePassed plus the
                    // timing of the checkpoint just reached. On later frames the test above fails
                    // and the enemy stands still until TimePassed goes beyond the deadline.
                    m_fTimeToWait = m_PatrolPathTiming[m_PatrolCurrentStep] + m_tcmTimeManager.TimePassed;
                    m_bAlreadySetted = true;
                }
                
                m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED, m_saStateArgment);
                

                // The next target is chosen at once, so unless it is also within range, the enemy
                // is no longer near and the arrival message is not repeated while it waits.
                m_PatrolCheckPoint = NextPatrolCheckPoint();
                m_vDirectionToLook = m_PatrolCheckPoint.transform.position - transform.position;
                m_vDirectionToLook.Normalize();

            }
    }

    /// <summary>
    /// Maps the direction to one of four look directions. The larger of |x| and |z| picks the axis,
    /// and ties go to z: (-0.8, 0, 0.6) gives LEFT, and (0.3, 0, -0.9) gives DOWN.
    /// </summary>
    private void UpdateAproxDirection()
	{
		if (m_vDirectionToLook.x < 0)
		{
			if (Mathf.Abs(m_vDirectionToLook.x) > Mathf.Abs(m_vDirectionToLook.z))
			{
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_LEFT;
			}
			else
			{
				if (m_vDirectionToLook.z > 0)
				{
					m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_UP;
				}
				else
				{
					m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_DOWN;
				}
			}
		}
		else
		{
			if (Mathf.Abs(m_vDirectionToLook.x) > Mathf.Abs(m_vDirectionToLook.z))
			{
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_RIGHT;
			}
			else
			{
				if (m_vDirectionToLook.z > 0)
				{
					m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_UP;
				}
				else
				{
					m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_DOWN;
				}
			}
		}
	}

    private bool IsNearToCheckPoint()
	{
		return (m_PatrolCheckPoint.transform.position - transform.position).sqrMagnitude < m_DistanceLimit;
	}

	public void FixedUpdate ()
	{

	}

    private void PerformOrientation()
    {
    }

    /// <summary>
    /// Loop mode wraps at the end, giving 0, 1, 2, 0 for three points. Otherwise the step turns
    /// around at either end, giving 0, 1, 2, 1, 0, 1.
    /// </summary>
    private GameObject NextPatrolCheckPoint()
	{
		if (m_Loop)
		{
			
			if (m_PatrolCurrentStep >= m_PatrolPathLenght - 1)
			{
				m_PatrolCurrentStep = 0;
			}
			else
			{
				m_PatrolCurrentStep++;
			}
		}
		else
		{
			if (m_Backward)
			{
				if (m_PatrolCurrentStep <= 0)
				{
					m_Backward = false;
				}
			}
			else
			{
				if (m_PatrolCurrentStep >= (m_PatrolPathLenght - 1))
				{
					m_Backward = true;
				}
			}

			if (m_Backward)
			{
				m_PatrolCurrentStep--;
			}
			else
			{
				m_PatrolCurrentStep++;
			}
		}
		return m_PatrolPath[m_PatrolCurrentStep];
	}
}
