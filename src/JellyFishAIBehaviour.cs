/*
 * Enemy that starts in ES_ENEMYSTAY and adds no behaviour of its own: its animation switch has
 * empty cases, and every message goes straight to the base class, which relays it to registered
 * subjects.
 */
using UnityEngine;

public class JellyFishAIBehaviour : EnemyAIBehaviour
{
    public JellyFishAIBehaviour()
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
       

        // Called each frame, but none of its cases does any work.
        PerformAnimation();
    }

    public void PerformAnimation()
    {
        switch(EnemyState)
        {
            case EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY:
            {
                break;
            }
            case EnemyAIBehaviour.ENEMY_STATE.ES_WALKING:
            {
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
        }
        base.SendStateMessage(iGameplayMessage,iStatus,iPlusArgments);
	}
}
