/*
 * Hovering camera-eye enemy that idles until an alarm and then keeps turning to face the
 * protagonist. Start puts it in ES_ENEMYSTAY, and GPM_ALLARM switches it to ES_CHASING from any
 * state. Update then re-aims it every frame while playing the same hover clip in both states.
 * Every message is still forwarded to the base class.
 */
using UnityEngine;

public class EyeCameraAIBehaviour : EnemyAIBehaviour
{
    public EyeCameraAIBehaviour()
    {

    }

    public override void Start()
    {        
        base.Start();
        m_enEnemyState = ENEMY_STATE.ES_ENEMYSTAY;
    }

    public override void Update()
    {
        base.Update();
        PerformAnimation();
    }

    public void PerformAnimation()
    {
        switch(EnemyState)
        {
            case EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY:
            {
                GetComponent<Animation>().CrossFade("idle_volo");
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_CHASING:
            {
                GetComponent<Animation>().CrossFade("idle_volo");
                // LookAt runs every frame, so the eye tracks the protagonist continuously with no
                // limit on turn speed.
                transform.LookAt(m_goProtagonist.transform.position);
                break;
            }
        }
    }


    public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {     
        switch(iGameplayMessage)
        {
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
            {
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
            {
                EnemyState = ENEMY_STATE.ES_CHASING;
                break;
            }
        }
        base.SendStateMessage(iGameplayMessage,iStatus,iPlusArgments);
    }
}
