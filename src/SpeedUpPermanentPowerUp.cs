/*
 * A permanent power-up that adds a speed value to the shared data. Its constructor tags it
 * OT_POWERUP_PERMANENT and PPU_SPEEDUP and copies every argument into the base and own fields.
 * InitBuyableObject builds it from a node's Power attribute, which is read with the invariant
 * culture.
 */
using UnityEngine;

public class SpeedUpPermanentPowerUp : PowerUpPermanent
{
	//---------------------------------------------------------
	// Constructors
	//---------------------------------------------------------
	
	// iPower --> Speed power (percentage)
		
	// ID_SPEEDPOWER_01
	public SpeedUpPermanentPowerUp(int iObjectID, string iName, string iDescription, int iCost, bool iLocked, string iSpriteName, float iPower) {
		m_iObjectID = iObjectID;
		m_enObjectType = OBJECTTYPE.OT_POWERUP_PERMANENT;
		m_enPowerUpPermanentType = POWERUPPERMANENT_TYPE.PPU_SPEEDUP;
		// The 1.0 field initializer runs first, so this argument always wins.
		m_fPowerSpeed = iPower;
		m_sName = iName;
		m_sDescription = iDescription;
		m_iCost = iCost;
		m_bUnLocked = iLocked;
		m_sSpriteNameIcon = iSpriteName;
	}

	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------
	
	private float m_fPowerSpeed = 1.0f;
	
	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------

	public float PowerSpeed
	{
		get
		{
			return m_fPowerSpeed;
		}
	}
}
