/// <summary>
/// A usable power-up that carries only the shared data plus a duration, with no strength value of
/// its own. The constructor tags it as OT_POWERUP_USABLE and PPU_INVISIBILITY and copies each
/// argument into the base fields, storing the boolean into m_bUnLocked as given. InitBuyableObject
/// builds it from a node's Duration.
/// </summary>
public class InvisibilityPowerUpUsable : PowerUpUsable
{
	//---------------------------------------------------------
	// Constructors
	//---------------------------------------------------------
	
	public InvisibilityPowerUpUsable(int iObjectID, string iName, string iDescription, int iCost, bool iLocked, string iSpriteName, float iDuration) {
		m_enObjectType = OBJECTTYPE.OT_POWERUP_USABLE;
		m_enPowerUpUsableType = POWERUPUSABLE_TYPE.PPU_INVISIBILITY;
		m_iObjectID = iObjectID;
		m_fDuration = iDuration;
		m_sName = iName;
		m_sDescription = iDescription;
		m_iCost = iCost;
		m_bUnLocked = iLocked;
		m_sSpriteNameIcon = iSpriteName;
	}

	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------

	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------
}
