/*
 * Shows a billboard balloon over one enemy to signal alarm, hearing something, being hit or
 * sleeping. Every message except GPM_ENDALLARMPRESENTATION is ignored unless its first argument
 * equals this object's name, so one broadcast reaches one enemy. SendStateMessage picks the
 * texture and starts the animation. Update turns the balloon toward the main camera and replays
 * the looping sleep animation.
 */
using UnityEngine;

public class BalloonFeedbackBehaviour : ISubjectObserver {
	
	
	private GameObject m_goFeedback;
	private bool m_bIsActive;
	private bool m_bIsLooped;
	/// <summary>
	/// Set only by the hear-something and reached-suspected-position cases, so the matching end
	/// messages hide only balloons shown by those two.
	/// </summary>
	private bool m_bDisactiveBalloon;
	
	
	// Use this for initialization
	void Start () 
	{
		Register();
		
		m_goFeedback = transform.Find("BalloonFeedback").gameObject;
		// Stays hidden until a message or ActivateSleepBalloon shows it.
		m_goFeedback.SetActive(false);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (m_bIsActive)
		{
			m_goFeedback.transform.LookAt(Camera.main.transform);
			
			// Only the sleep balloon loops, and it gets Play every frame; one-shot balloons get a
			// single Play from the handler.
			if (m_bIsLooped)
			{
				m_goFeedback.GetComponent<Animation>().Play();
			}
		}
	}
	
	
	/// <summary>
	/// Has the same effect as GPM_ENEMYSLEEP_ON, but can be called directly without a message.
	/// </summary>
	public void ActivateSleepBalloon()
	{
		m_bIsActive = true;
		m_bIsLooped = true;
		m_goFeedback.SetActive(true);
		m_goFeedback.renderer.material.mainTexture = BalloonResources.GetBalloon(BalloonResources.BALLOON.B_SLEEP_BALLOON); 
		m_goFeedback.GetComponent<Animation>().Play();
	}
	
	
	//@Override
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch (iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = true;
					m_goFeedback.SetActive(true);
					m_bIsLooped = false;
					m_goFeedback.renderer.material.mainTexture = BalloonResources.GetBalloon(BalloonResources.BALLOON.B_ALLARM_BALLOON); 
					m_goFeedback.GetComponent<Animation>().Play();
				}
			break;
		
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS:
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = true;
					m_goFeedback.SetActive(true);
					m_bIsLooped = false;
					m_goFeedback.renderer.material.mainTexture = BalloonResources.GetBalloon(BalloonResources.BALLOON.B_HEARSOMETHING_BALLOON); 
					m_goFeedback.GetComponent<Animation>().Play();
					m_bDisactiveBalloon = true;
				}
			break;
		
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = true;
					m_goFeedback.SetActive(true);
					m_bIsLooped = false;
					// Reuses the hear-something texture but leaves m_bDisactiveBalloon unset, so
					// the end messages below do not hide this balloon.
					m_goFeedback.renderer.material.mainTexture = BalloonResources.GetBalloon(BalloonResources.BALLOON.B_HEARSOMETHING_BALLOON); 
					m_goFeedback.GetComponent<Animation>().Play();
				}
			break;
		
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSLEEP_ON:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = true;
					m_bIsLooped = true;
					m_goFeedback.SetActive(true);
					m_goFeedback.renderer.material.mainTexture = BalloonResources.GetBalloon(BalloonResources.BALLOON.B_SLEEP_BALLOON); 
					m_goFeedback.GetComponent<Animation>().Play();
				}
			break;
		
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYDEADANIMATION_END:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_goFeedback.gameObject.SetActive(false);
				}
			break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSLEEP_OFF:
				if (iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = false;
					m_goFeedback.SetActive(false);
				}
			break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END:
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
				// The flag is checked first, so a balloon shown by any other case stays up when
				// these end messages arrive.
				if (m_bDisactiveBalloon && iPlusArgments.Argments[0] as string == this.name)
				{
					m_bIsActive = true;
					m_goFeedback.SetActive(false);
					m_bDisactiveBalloon = false;
				}
				break;
				
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
					// Applies to every balloon whatever its name, hiding all of them at once.
					m_bIsActive = false;
					m_goFeedback.SetActive(false);
				break;
		}
	}
}
