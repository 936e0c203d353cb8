/*
 * Runs three power-up slots, each with its own countdown timer and label. OnUsePowerUpSlot
 * activates a filled slot from BuyableObjectsFactory, sends a "taken" message with the power-up's
 * values and starts that slot's timer. Update polls the timers; when one ends, the slot is emptied
 * and a matching "end" message is sent. Usage is gated: the gate opens on
 * GPM_ENDSTATISTICINTROLEVEL and closes when the level is completed or the game-over scene ends,
 * after any active slots are ended.
 */
using UnityEngine;

public class PowerUpManager : ISubjectObserver
{
	/// <summary>
	/// Each label is handed to one timer in Start and shows that slot's countdown.
	/// </summary>
	public UILabel m_uiSlotLabel1;
	public UILabel m_uiSlotLabel2;
	public UILabel m_uiSlotLabel3;

	private PowerUpTimeManager m_puTimeMgr1;
	private PowerUpTimeManager m_puTimeMgr2;
	private PowerUpTimeManager m_puTimeMgr3;

	/// <summary>
	/// True from the moment a slot's timer starts until Update sees it end, so each end is reported
	/// once.
	/// </summary>
	bool m_bPowerUpStarted1;
	bool m_bPowerUpStarted2;
	bool m_bPowerUpStarted3;

	/// <summary>
	/// Starts false; only GPM_ENDSTATISTICINTROLEVEL opens it.
	/// </summary>
	bool m_bCanUsePowerUps;

	GameplayStatus m_cGameplayStatus;
	InGameGUISystem m_cInGameGUISystem;

	/// <summary>
	/// One argument buffer reused for every message; it is cleared before each message is built.
	/// </summary>
	private StateArgment m_saToSend = new StateArgment();

	// Use this for initialization
	void Start ()
	{
		Register();
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_cInGameGUISystem = Camera.main.GetComponent<InGameGUISystem>();
		
		// The timers are created here, so Update must not run before Start.
		m_puTimeMgr1 = new PowerUpTimeManager(m_uiSlotLabel1);
		m_puTimeMgr2 = new PowerUpTimeManager(m_uiSlotLabel2);
		m_puTimeMgr3 = new PowerUpTimeManager(m_uiSlotLabel3);
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_puTimeMgr1.Update();
		m_puTimeMgr2.Update();
		m_puTimeMgr3.Update();
		
		// The flag check matters because a timer reports Ended before it has ever been started.
		if(m_bPowerUpStarted1 && m_puTimeMgr1.Ended)
		{
			m_bPowerUpStarted1 = false;
			SendGameplayMessagePowerUpEnded(1);
		}
		
		if(m_bPowerUpStarted2 && m_puTimeMgr2.Ended)
		{
			m_bPowerUpStarted2 = false;
			SendGameplayMessagePowerUpEnded(2);
		}				
		
		if(m_bPowerUpStarted3 && m_puTimeMgr3.Ended)
		{
			m_bPowerUpStarted3 = false;
			SendGameplayMessagePowerUpEnded(3);
		}	
	}
	
	/// <summary>
	/// Takes slots 1 to 3. It does nothing while the gate is closed, even though the caller may
	/// already have cleared the started flag. Otherwise it clears the label, the slot, the GUI slot
	/// and the factory entry (without saving), marks the slot inactive, and sends the end message
	/// that matches the power-up type, with the slot number as its only argument.
	/// </summary>
	void SendGameplayMessagePowerUpEnded(int iSlot)
	{
		if(m_bCanUsePowerUps)
		{	
			m_saToSend.Argments.Clear();			
			m_saToSend.AddArgment(iSlot.ToString());
			
			PowerUpUsable pUsable = null;
			
			if(iSlot == 1)
			{
				// The usable is read before SetEmpty so its type can still pick the end message
				// afterwards.
				pUsable = (BuyableObjectsFactory.Slot1.BuyableObjectAttached as PowerUpUsable);
				m_uiSlotLabel1.text = string.Empty;
				BuyableObjectsFactory.Slot1.SetEmpty();
				m_cInGameGUISystem.SetSlotEmpty(1);
				BuyableObjectsFactory.SetPowerUpEmptyAndDontSave(1);
				BuyableObjectsFactory.Slot1.IsActive = false;
			}
			else if(iSlot == 2)
			{
				pUsable = (BuyableObjectsFactory.Slot2.BuyableObjectAttached as PowerUpUsable);
				m_uiSlotLabel2.text = string.Empty;		
				BuyableObjectsFactory.Slot2.SetEmpty();
				m_cInGameGUISystem.SetSlotEmpty(2);
				BuyableObjectsFactory.SetPowerUpEmptyAndDontSave(2);
				BuyableObjectsFactory.Slot2.IsActive = false;
			}
			else if(iSlot == 3)
			{
				pUsable = (BuyableObjectsFactory.Slot3.BuyableObjectAttached as PowerUpUsable);
				m_uiSlotLabel3.text = string.Empty;
				BuyableObjectsFactory.Slot3.SetEmpty();
				m_cInGameGUISystem.SetSlotEmpty(3);
				BuyableObjectsFactory.SetPowerUpEmptyAndDontSave(3);
				BuyableObjectsFactory.Slot3.IsActive = false;
			}
			
			if(pUsable.PowerUpUsableType == PowerUpUsable.POWERUPUSABLE_TYPE.PPU_SPEEDUP)
			{
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDEND, m_saToSend);
			}
			else if(pUsable.PowerUpUsableType == PowerUpUsable.POWERUPUSABLE_TYPE.PPU_SILENCE)
			{
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCEEND, m_saToSend);		
			}
			else if(pUsable.PowerUpUsableType == PowerUpUsable.POWERUPUSABLE_TYPE.PPU_INVISIBILITY)
			{
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYEND, m_saToSend);		
			}
		}
		
	}
	
	/// <summary>
	/// A slot is used only if its timer is not running, it is not empty, and the clicked object's
	/// SlotObjectSelection names it. Example: clicking slot 2 while slot 2 is still counting down
	/// does nothing.
	/// </summary>
	public void OnUsePowerUpSlot(GameObject iSlot)
	{
		if(m_bCanUsePowerUps)
		{
			SlotPowerUp slot = null;
			bool bValidSlot = false;
			
			if(m_bPowerUpStarted1 == false && !BuyableObjectsFactory.Slot1.IsEmpty && iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_1)
			{
				slot = BuyableObjectsFactory.Slot1;
				// Set before the type check; the permanent branch below clears it again.
				slot.IsActive = true;
				bValidSlot = true;
			}
			else if(m_bPowerUpStarted2 == false && !BuyableObjectsFactory.Slot2.IsEmpty && iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_2)
			{
				slot = BuyableObjectsFactory.Slot2;
				slot.IsActive = true;
				bValidSlot = true;
			}
			else if(m_bPowerUpStarted3 == false && !BuyableObjectsFactory.Slot3.IsEmpty && iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_3)
			{
				slot = BuyableObjectsFactory.Slot3;
				slot.IsActive = true;
				bValidSlot = true;
			}
			
			if(bValidSlot)
			{
				if(slot.BuyableObjectAttached.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_USABLE)
				{
					// Overwritten by the switch for each listed type.
					GameplayStatus.GAMEPLAYMESSAGES gm = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN;
					
					m_saToSend.Argments.Clear();
					switch ((slot.BuyableObjectAttached as PowerUpUsable).PowerUpUsableType)
					{
						case PowerUpUsable.POWERUPUSABLE_TYPE.PPU_SPEEDUP:
							gm = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN;
							// Duration always goes first, because the timer start below reads
							// Argments[0] as the duration.
							m_saToSend.AddArgment((slot.BuyableObjectAttached as SpeedUpPowerUpUsable).Duration.ToString());
							m_saToSend.AddArgment((slot.BuyableObjectAttached as SpeedUpPowerUpUsable).PowerSpeed.ToString());
							break;
						case PowerUpUsable.POWERUPUSABLE_TYPE.PPU_SILENCE:
							gm = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN;
							m_saToSend.AddArgment((slot.BuyableObjectAttached as SilentPowerUpUsable).Duration.ToString());
							m_saToSend.AddArgment((slot.BuyableObjectAttached as SilentPowerUpUsable).SilencePerc.ToString());
							break;
						case PowerUpUsable.POWERUPUSABLE_TYPE.PPU_INVISIBILITY:
							gm = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN;
							m_saToSend.AddArgment((slot.BuyableObjectAttached as InvisibilityPowerUpUsable).Duration.ToString());
							break;
					}
					
					// The message goes out before the timer starts.
					m_cGameplayStatus.SendGameplayMessage(gm, m_saToSend);
					
					if(iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_1)
					{
						// The duration is parsed back from its string and truncated to whole
						// seconds, e.g. "7.5" gives 7.
						m_puTimeMgr1.Start((int)float.Parse(m_saToSend.Argments[0] as string));
						m_bPowerUpStarted1 = true;
					}
					else if(iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_2)
					{
						m_puTimeMgr2.Start((int)float.Parse(m_saToSend.Argments[0] as string));
						m_bPowerUpStarted2 = true;
					}
					else if(iSlot.GetComponent<SlotObjectSelection>().m_enSlot == SlotObjectSelection.SLOTNUM.SLOT_3)
					{
						m_puTimeMgr3.Start((int)float.Parse(m_saToSend.Argments[0] as string));
						m_bPowerUpStarted3 = true;
					}
					
				}
				else if(slot.BuyableObjectAttached.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_PERMANENT)
				{
					// un permanente non si consuma: lo slot non resta attivo, e a fine livello non si svuota
					slot.IsActive = false;
				}
			}
		}
	}
	
	/// <summary>
	/// At level end, active slots are ended before the gate closes, because
	/// SendGameplayMessagePowerUpEnded does nothing once the gate is shut.
	/// </summary>
	public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
	{		
		switch (iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_GAMEOVERSCENEENDED:
				if(BuyableObjectsFactory.Slot1.IsActive == true)
					SendGameplayMessagePowerUpEnded(1);
				if(BuyableObjectsFactory.Slot2.IsActive == true)
					SendGameplayMessagePowerUpEnded(2);
				if(BuyableObjectsFactory.Slot3.IsActive == true)
					SendGameplayMessagePowerUpEnded(3);
				m_bCanUsePowerUps = false;
				break;
			
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDSTATISTICINTROLEVEL:
				m_bCanUsePowerUps = true;
				break;
		}
	}
	
}
