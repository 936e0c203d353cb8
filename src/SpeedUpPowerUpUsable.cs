/*
 * A usable power-up with both a duration and a speed value, tagged OT_POWERUP_USABLE and
 * PPU_SPEEDUP. The constructor copies every argument into the shared and own fields.
 * InitBuyableObject supplies Duration and Power from the node, each parsed with the invariant
 * culture.
 */
using UnityEngine;

public class SpeedUpPowerUpUsable : PowerUpUsable
{
	//---------------------------------------------------------
	// Constructors
	//---------------------------------------------------------
	
	// iPower --> Speed power (percentage)
	
	// ID_SPEED_0[ID]
	public SpeedUpPowerUpUsable(int iObjectID, string iName, string iDescription, int iCost, bool iLocked, string iSpriteName, float iDuration, float iPower){
		m_iObjectID = iObjectID;
		m_enObjectType = OBJECTTYPE.OT_POWERUP_USABLE;
		m_enPowerUpUsableType = POWERUPUSABLE_TYPE.PPU_SPEEDUP;
		m_fDuration = iDuration;
		// This overrides the 1.0 initializer, which runs before the constructor body.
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
