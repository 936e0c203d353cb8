/*
 * A pickup that sends its taken message to GameplayStatus when the protagonist comes within about
 * 1.73 units. It then times the effect, sending a warning once within 3 seconds of the end and its
 * end message when m_fPowerUpTime has elapsed. Every message carries the object's name followed by
 * m_fPowerUpPerc as text. As an observer, it disables itself on an enemy or spike hit, so no end
 * message follows.
 */
using UnityEngine;

public class PowerUp : ISubjectObserver
{
	/// <summary>
	/// Public, so each power-up chooses its own taken and end messages.
	/// </summary>
	public GameplayStatus.GAMEPLAYMESSAGES m_GPMTaken;
	public GameplayStatus.GAMEPLAYMESSAGES m_GPMEnd;
    private GameplayStatus.GAMEPLAYMESSAGES m_GPAboutToEnd;

	private bool m_bPowerUpStarted;
    private bool m_bAlreadySent;
	private float m_fCurrentPowerUpBonusTime;
	public float m_fPowerUpTime = 5.0f;
	public float m_fPowerUpPerc = 50.0f; // percentuale di velocità o silenzio, come la mandano gli slot
	private GameObject m_goProtagonist;
	private GameplayStatus m_cGameplayStatus;
	private StateArgment m_sStateArgment = new StateArgment();
	private bool m_bEnabled = true; 
	
	// Use this for initialization
	void Start () 
	{
		this.Register();
		m_bPowerUpStarted = false;
		m_goProtagonist = GameObject.Find("Protagonist");
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		
		if(m_goProtagonist == null)
			Debug.LogError("Protagonista non inserito nel livello!");

		m_sStateArgment.AddArgment(this.name);
		// Converted once here, so changing m_fPowerUpPerc after Start does not change the
		// argument.
		m_sStateArgment.AddArgment(m_fPowerUpPerc.ToString()); // i gestori la leggono in Argments[1]

        m_GPAboutToEnd = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPABOUTTOEND;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	/// <summary>
	/// Polls for pickup until taken, then runs only the end timer.
	/// </summary>
	void FixedUpdate()
	{
		if(!m_bPowerUpStarted)
			checkInteraction();
		else
			checkEndPowerUp();

	}
	
	
	private void checkInteraction()
	{
		float fDistance = (this.transform.position - m_goProtagonist.transform.position).sqrMagnitude;
		
		if(fDistance < 3.0f && this.GetComponent<TakeableObjectAnimation>().CanTake()) // finito, non si riprende
		{			
			m_cGameplayStatus.SendGameplayMessage(m_GPMTaken,m_sStateArgment);
			// Example: taken at Time.time 10 with the default 5 s, the effect ends at 15 and the
			// warning comes after 12.
			m_fCurrentPowerUpBonusTime = Time.time + m_fPowerUpTime;
			m_bPowerUpStarted = true;
			this.GetComponent<TakeableObjectAnimation>().Taken();
		}
	}
	
	private void checkEndPowerUp()
	{
		if(this.m_bEnabled)
		{
			if(Time.time > m_fCurrentPowerUpBonusTime)
			{
				m_cGameplayStatus.SendGameplayMessage(m_GPMEnd,m_sStateArgment);
				m_bPowerUpStarted = false;
			}
            else if(!this.m_bAlreadySent && Time.time > m_fCurrentPowerUpBonusTime - 3.0f)
            {
                // m_bAlreadySent is never cleared, so the warning is sent at most once per object.
                // If m_fPowerUpTime is under 3, it goes out on the first check after pickup.
                m_bAlreadySent = true;
                m_cGameplayStatus.SendGameplayMessage(m_GPAboutToEnd, m_sStateArgment);
            }
		}
	}

    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{
		switch(iGameplayMessage)
		{
		case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
        case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
			// Clearing m_bEnabled stops the end check, and disabling the component stops
			// FixedUpdate.
			this.m_bEnabled = false;
			this.enabled = false;
			break;
		}
	}
}
