/*
 * Base component for GameplayStatus observers. Register and UnRegister look up the "Level" object
 * on each call to add or remove this component, and messages arrive through SendStateMessage.
 */
using UnityEngine;

public abstract class ISubjectObserver : MonoBehaviour
{
    public void Register()
    {
        GameObject.Find("Level").GetComponent<GameplayStatus>().Register(this);
    }
    public void UnRegister()
    {
       GameObject.Find("Level").GetComponent<GameplayStatus>().UnRegister(this);
    }
    public abstract void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments);
}
