/*
 * Base for behaviours driven by gameplay messages: subclasses implement SendStateMessage to react,
 * and call Register during their own setup to hand themselves to the AI component on the same
 * object.
 */
using UnityEngine;

/// <summary>
/// Questa classe serve per implementare dei Behaviour che siano
/// capaci di ricevere dei messaggi dalla classe GameplayStatus e
/// che siano di conseguenza direttamente influenzati dalle azioni
/// del giocatore.
/// Essendo un comportamento abbastanza comune, inserisco questa
/// classe dalla quale si dovranno poi ereditare tutti i Behaviour 
/// che hanno questa caratteristica.
/// </summary>
public abstract class SubjectAIObjserver : MonoBehaviour
{

	public abstract void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments);

	public void Register()
	{
		// Registers with EnemyAIBehaviour if one is present, otherwise with SkeletonAIBehaviour;
		// with neither on the object, the call does nothing and the subclass is registered
		// nowhere.
		if (GetComponent<EnemyAIBehaviour> () != null) {
						GetComponent<EnemyAIBehaviour> ().RegisterAISubject (this);
				} else if (GetComponent<SkeletonAIBehaviour> () != null) {
			GetComponent<SkeletonAIBehaviour> ().RegisterAISubject (this);
				}
	}
}
