/*
 * Drives a stationary enemy's animation from its enemy state and turns gameplay messages into
 * state changes. Start puts it in ES_ENEMYSTAY and turns off any StaticPatrollingAIBehaviour on
 * the same object. Update then plays the clip for the current state each frame. SendStateMessage
 * sets the state from messages naming this object by its GameObject name, or from scream and
 * alarm-end messages, and then passes every message on to the base class. Once ES_DEAD, messages
 * no longer change the state, and a spin-and-shrink runs until a deadline set when the kill
 * message arrived, after which the component disables itself.
 */
using UnityEngine;

public class BansheeAIBehaviour : EnemyAIBehaviour
{
    AnimationState m_asRun;
    AnimationState m_asWalk;
    AnimationState m_asScream;

    /// <summary>
    /// Absolute Time.time deadline for the death animation, not a running counter; it is set to the
    /// current time plus m_fAnimationTimeDuration when this enemy is killed.
    /// </summary>
    private float m_fAnimationTimeCurrent = 0;
    private float m_fAnimationTimeDuration = 2.0f;
    // Use this for initialization
    public override void Start () 
    {
        base.Start();
        m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;

        // Having both patrol components is only logged, not prevented; the static one is still
        // disabled just below.
        if(GetComponent<StaticPatrollingAIBehaviour>() != null && GetComponent<PatrollingAIBehaviour>() != null)
        {
            Debug.LogError("Non è possibile avere StaticPatrolling e Patrolling nello stesso nemico!");
        }

        if(GetComponent<StaticPatrollingAIBehaviour>() != null)
        {
            GetComponent<StaticPatrollingAIBehaviour>().enabled = false;
        }
        m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
    }
	
    // Update is called once per frame
    public override void Update () 
    {
        PerformAnimation();
    }

    private void PerformAnimation()
    {
        // Walking, staying and chasing all share the static idle clip; states without a case, such
        // as ES_NORMAL, start no clip.
        switch(EnemyState)
        {
            case EnemyAIBehaviour.ENEMY_STATE.ES_WALKING:
            {
                GetComponent<Animation>().CrossFade("idle_statico");
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_SCREAM:
            {
                GetComponent<Animation>().CrossFade("idle_urlo");
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY:
            {
                GetComponent<Animation>().CrossFade("idle_statico");
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_CHASING:
            {
                GetComponent<Animation>().CrossFade("idle_statico");
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_DEAD:
            {
                PerformDeadAnimation();
                break;
            }
        }
    }

    private void PerformDeadAnimation()
    {
        // Runs each frame while dead, spinning 10 degrees per second and shrinking 5% per frame,
        // so the final size depends on frame rate: at 60 fps over the 2 second default, the scale
        // ends near 0.95^120 ≈ 0.002. Disabling the component stops Update, which leaves the
        // object at that scale.
        if(Time.time > m_fAnimationTimeCurrent)
        {
            enabled = false;
            return;
        }
        else
        {
            transform.Rotate(Vector3.up*Time.deltaTime*10, Space.Self);
            transform.localScale *= 0.95f;
        }
    }
    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {
        // A dead enemy ignores every message here, but the message is still forwarded to
        // registered subjects below.
        if(EnemyState != ENEMY_STATE.ES_DEAD)
        {
            switch(iGameplayMessage)
            {
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
                {
                    break;
                }
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
                {
                    m_enEnemyState = ENEMY_STATE.ES_CHASING;                
                    break;
                }
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYER:
                {
                    // Squared-distance test, so the attack counts only within about 3.16 units
                    // (sqrt 10). It is reported by broadcasting GPM_PLAYERHITENEMY with this
                    // object's name rather than by changing state here.
                    if((transform.position-m_goProtagonist.transform.position).sqrMagnitude < 10.0f)
                    {
                        StateArgment l_aArgments = new StateArgment();
                        l_aArgments.AddArgment(name);
                        m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY,l_aArgments);
                    }
                    break;
                }
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
                {
                    // Messages aimed at one enemy carry its name as the first argument; a
                    // non-string argument becomes null and never matches.
                    if((iPlusArgments.Argments[0] as string) == name)
                    {
                        m_enEnemyState = ENEMY_STATE.ES_DEAD;
                        m_fAnimationTimeCurrent = Time.time+m_fAnimationTimeDuration;
                    }
                    break;
                }
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED:
                {
                    if((iPlusArgments.Argments[0] as string) == name)
                    {
                        m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
                    }
                    break;
                }

                case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE:
                {
                    if((iPlusArgments.Argments[0] as string) == name)
                    {
                        m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    }
                    break;
                }

                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_ON:
                {
                    m_enEnemyState = ENEMY_STATE.ES_SCREAM;
                    break;
                }
                case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_OFF:
                {
                    m_enEnemyState = ENEMY_STATE.ES_WALKING;
                    break;
                }
            }
        }
        base.SendStateMessage(iGameplayMessage,iStatus,iPlusArgments);
    }
}
