/*
 * Drives a skeleton enemy's animation, sounds and death sequence from its enemy state, and turns
 * gameplay messages addressed to it by name in argument 0 into state changes. Death runs in steps:
 * a hit sets ES_DEAD, a short knockback follows, then comes ES_DEAD_EXPLOTION, and finally the
 * enemy announces the end of its death animation, hides itself and unregisters. When an alarm
 * presentation ends, the enemy chases at once if the protagonist is in catch range, or otherwise
 * waits in Update until the protagonist comes within it. Every message is also passed on to the
 * base class.
 */
using UnityEngine;

public class SkeletonAIBehaviour : EnemyAIBehaviour
{
    /// <summary>
    /// Set only at the end of the explosion step; once it is true, Update no longer animates or
    /// checks for chasing.
    /// </summary>
    private bool m_bIsDead = false;
    private string m_sWalkIDAn;
    private string m_sRunIDAn;
    private string m_sDieIDAn;
    private string m_sIdleIDAn;
    //Sound section
    public AudioClip m_acWalkingSound;
    public AudioClip m_acRunningSound;
    public AudioClip m_acSuspectSound;
    public AudioClip m_acAllarmSound;
    private bool m_bWalkingSoundAlreadyPlay;
    private bool m_bRunningSoundAlreadyPlay;
    private bool m_bAllarmSoundAlreadyPlay;
    private bool m_bSuspectSoundAlreadyPlay;
    //Die Section
    private float m_fAnimationTimeCurrent;
    private float m_fAnExplotionTimeCurrent;
    /// <summary>
    /// Knockback time after a hit; the explosion phase then lasts m_fAnExplotionTimeDuration.
    /// </summary>
    private float m_fAnimationTimeDuration = 0.15f;
    private float m_fAnExplotionTimeDuration = 0.4f;
    /// <summary>
    /// Set when the alarm presentation ends with the protagonist outside catch range; Update then
    /// checks the distance every frame.
    /// </summary>
    private bool m_bWaitingForChasing;

    public override void Start()
    {
        base.Start();
        m_enEnemyState = EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY;

		// Having both components on one enemy is logged as an error, but Start continues and uses
		// the static set of clip names.
		if((this.GetComponent<StaticPatrollingAIBehaviour>()!=null) && (this.GetComponent<PatrollingAIBehaviour>()!=null))
		{
			Debug.LogError("Non è possibile avere StaticPatrolling e Patrolling nello stesso nemico!");
		}

        // Picks the clip names by patrol type: enemies with StaticPatrollingAIBehaviour use the
        // first set, and all others use the second.
        if(this.GetComponent<StaticPatrollingAIBehaviour>()!=null)
		{
			m_sWalkIDAn="walk";
			m_sIdleIDAn="idle_guardia";
			m_sRunIDAn="run";
			m_sDieIDAn="idle_morte";
		}
		else
		{
			m_sWalkIDAn="walk_2";
			m_sIdleIDAn="idle_guardia_2";
			m_sRunIDAn="run_2";
			m_sDieIDAn="idle_morte_2";
		}
    }

	public override void Update()
	{
        if (StaticGameSettings.FxOn == false)
        {
            // Volume is refreshed every frame, so changing the effects setting takes effect
            // immediately.
            GetComponent<AudioSource>().volume = 0;
        }
        else { GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume; } 

		if(!m_bIsDead)
        {
            PerformAnimation();
            if (m_bWaitingForChasing)
            {
                        // Compares the squared distance with m_fAllarmCatchRange, the same test
                        // used for GPM_ENDALLARMPRESENTATION. Once the protagonist is inside, the
                        // enemy starts chasing and the flag is cleared, so this happens only once.
                        if ((this.transform.position - m_goProtagonist.transform.position).sqrMagnitude < this.m_fAllarmCatchRange)
                        {
                            this.m_enEnemyState = ENEMY_STATE.ES_CHASING;
                            this.GetComponent<SuspectAIBehaviour>().m_goToReach.SetActive(false);
                            this.m_bWaitingForChasing = false;
                            this.GetComponent<Chasing>().enabled = true;
                        }
            }
		}
	}
	private void PerformAnimation()
    {
        switch (this.EnemyState)
        {
            case ENEMY_STATE.ES_WALKING:
                // The flag makes the walking clip start once each time the enemy starts walking;
                // ES_ENEMYSTAY and ES_SLEEP clear it so the next walk starts it again.
                if (!m_bWalkingSoundAlreadyPlay)
                {
                    m_bWalkingSoundAlreadyPlay = true;
                    GetComponent<AudioSource>().clip = m_acWalkingSound;
                    GetComponent<AudioSource>().Play();
                }
                GetComponent<Animation>().CrossFade(m_sWalkIDAn);
                break;
            case ENEMY_STATE.ES_ENEMYSTAY:
                    m_bWalkingSoundAlreadyPlay = false;
                GetComponent<Animation>().CrossFade(m_sIdleIDAn);
                GetComponent<AudioSource>().Stop();
                break;
            case ENEMY_STATE.ES_CHASING:
                if (!m_bRunningSoundAlreadyPlay)
                {
                    m_bRunningSoundAlreadyPlay = true;
                    GetComponent<AudioSource>().loop = true;
                    GetComponent<AudioSource>().clip = m_acRunningSound;
                    GetComponent<AudioSource>().Play();
                }
                GetComponent<Animation>().CrossFade(m_sRunIDAn);
                break;
            case ENEMY_STATE.ES_SLEEP:
				m_bWalkingSoundAlreadyPlay = false;
				GetComponent<Animation>().CrossFade(m_sIdleIDAn);
				GetComponent<AudioSource>().Stop();
                break;
            case ENEMY_STATE.ES_DEAD:
                // While the state is ES_DEAD, each frame calls PerformDeadAnimation until it moves
                // the state on to ES_DEAD_EXPLOTION.
                if (!m_bIsDead)
                {
                    GetComponent<AudioSource>().Stop();
					GetComponent<Animation>().CrossFade(m_sDieIDAn);
                    PerformDeadAnimation();
                }
                break;
            case ENEMY_STATE.ES_DEAD_EXPLOTION:
                PerformExplotionAnimation();
                break;

        }
	}
	/// <summary>
	/// Until m_fAnimationTimeCurrent (hit time plus 0.15 s), the enemy is pushed along the
	/// protagonist's facing at 5 units per second, about 0.75 units in all. After that the
	/// explosion phase starts with a 0.4 s deadline.
	/// </summary>
	private void PerformDeadAnimation()
	{
		if(Time.time>m_fAnimationTimeCurrent)
		{
            m_enEnemyState = ENEMY_STATE.ES_DEAD_EXPLOTION;
            m_fAnExplotionTimeCurrent = Time.time + m_fAnExplotionTimeDuration;
		}
		else
		{
            transform.Translate(m_goProtagonist.transform.forward * Time.deltaTime * 5, Space.World);
		}
	}

    private void PerformExplotionAnimation() {
        
        // The end message is sent with this name first; the component and object are then switched
        // off, and UnRegister is called last.
        if (Time.time > m_fAnExplotionTimeCurrent)
        {
            m_bIsDead = true;

            GetComponent<Animation>().Stop();
            StateArgment aArgment = new StateArgment();
            aArgment.AddArgment(this.name);
            m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYDEADANIMATION_END, aArgment);
            enabled = false;
            gameObject.SetActive(false);
            UnRegister();
        }
    }
    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {

        // Dead or exploding enemies ignore these messages, so a second hit cannot restart the
        // death sequence. The base call at the end still runs for every message.
        if (EnemyState != ENEMY_STATE.ES_DEAD && EnemyState != ENEMY_STATE.ES_DEAD_EXPLOTION)
        {
            switch (iGameplayMessage)
            {
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
                    // At level start, static patrollers stand and others walk; a sleeping enemy
                    // also shows its sleep balloon.
                    if (this.GetComponent<StaticPatrollingAIBehaviour>() != null)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
                    }
                    else
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    }
                    if (GetComponent<EnemyAIBehaviour>().m_bIsSleeping)
                    {
                        GetComponent<BalloonFeedbackBehaviour>().ActivateSleepBalloon();

                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        // Hearing the protagonist wakes this enemy by clearing its sleeping flag.
                        this.GetComponent<EnemyAIBehaviour>().m_bIsSleeping = false;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:

                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
                    // This case is not filtered by name, so every living skeleton reacts. Within
                    // catch range it chases at once, hiding the suspect target object and enabling
                    // Chasing; otherwise Update keeps checking the distance.
                    if ((this.transform.position - m_goProtagonist.transform.position).sqrMagnitude < this.m_fAllarmCatchRange)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_CHASING;
                        this.GetComponent<SuspectAIBehaviour>().m_goToReach.SetActive(false);
                        this.GetComponent<Chasing>().enabled = true;
                    }
                    else
                    {
                        
                        this.m_bWaitingForChasing = true;
                    }

                    
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYER:
                    // Any skeleton within squared distance 10 (about 3.16 units) of the
                    // protagonist reports itself hit by broadcasting GPM_PLAYERHITENEMY with its
                    // own name. The case below handles that message when it arrives with this
                    // name.
                    if ((this.transform.position - m_goProtagonist.transform.position).sqrMagnitude < 10)
                    {
                        StateArgment a = new StateArgment();
                        a.AddArgment(this.name);
                        m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY, a);
                    }
                    break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
				if(iPlusArgments.Argments[0] as string == this.name)
				{
					MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.GUARDDIED);
					// Starts death: sets the base class's hit fields, switches to ES_DEAD so
					// PerformAnimation begins the knockback, and sets its 0.15 s deadline.
					this.m_bStartDeadAnimation = true;
					this.m_fTimeToReach = Time.time + this.m_fHitAnimationDuration;
					this.m_enEnemyState = ENEMY_STATE.ES_DEAD;
					this.m_fAnimationTimeCurrent = Time.time + m_fAnimationTimeDuration;
				}
				break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        // Arrival and departure messages from patrolling switch the enemy between
                        // standing and walking, which PerformAnimation shows as idle or walk
                        // clips.
                        this.m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
                    }
                    break;
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE:
                    if (iPlusArgments.Argments[0] as string == this.name)
                    {
                        this.m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    }
                    break;
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
					// Disabling stops Update, so animation and the chase check stop, but messages
					// are still handled.
					this.enabled = false;
					break;
            }
        }

        base.SendStateMessage(iGameplayMessage, iStatus, iPlusArgments);
    }


}
