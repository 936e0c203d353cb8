/// <summary>
/// A usable power-up that adds a silence percentage to the shared data and duration. The field
/// initializer of 1.0 runs before the constructor body, so the value passed in always replaces it,
/// and InitBuyableObject passes 100. The type tags, ID, duration and the shared display and price
/// fields are all set from the arguments, and the boolean goes into m_bUnLocked unchanged.
/// </summary>
public class SilentPowerUpUsable : PowerUpUsable
{
	//---------------------------------------------------------
	// Constructors
	//---------------------------------------------------------
	
	// iSilencePerc --> Silent percentage
	
	// ID_SILENCE_01
	public SilentPowerUpUsable(int iObjectID, string iName, string iDescription, int iCost, bool iLocked, string iSpriteName, float iDuration, float iSilencePerc) {
		
			m_enObjectType = OBJECTTYPE.OT_POWERUP_USABLE;
			m_enPowerUpUsableType = POWERUPUSABLE_TYPE.PPU_SILENCE;
			m_fSilencePerc = iSilencePerc;
			
			m_iObjectID = iObjectID;
			m_enObjectType = OBJECTTYPE.OT_POWERUP_USABLE;
			m_enPowerUpUsableType = POWERUPUSABLE_TYPE.PPU_SILENCE;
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

	private float m_fSilencePerc = 1.0f;
	
	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------
	
	public float SilencePerc
	{
		get
		{
			return m_fSilencePerc;
		}
	}
}
