/// <summary>
/// Base for permanent power-ups, adding a permanent-type tag to the shared BuyableObject data. The
/// tag is protected and set by subclass constructors; if one never sets it, it reads as
/// PPU_SILENCE, the enum's 0 value. Its values mirror PowerUpUsable's enum but form a separate
/// type, so the two don't compare without a cast.
/// </summary>
public class PowerUpPermanent : BuyableObject
{
	//---------------------------------------------------------
	// Constructors
	//--------------------------------------------------------- 

	public PowerUpPermanent()
	{
	}

	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------

	protected POWERUPPERMANENT_TYPE m_enPowerUpPermanentType;
	
	//---------------------------------------------------------
	// Enums
	//---------------------------------------------------------
	
	public enum POWERUPPERMANENT_TYPE
	{
		PPU_SILENCE = 0,
		PPU_SPEEDUP,
		PPU_INVISIBILITY
	};
	
	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------

	public POWERUPPERMANENT_TYPE PowerUpPermanentType 
	{
		get
		{
			return m_enPowerUpPermanentType;
		}
	}
	
	//---------------------------------------------------------
	// Member Functions
	//---------------------------------------------------------
}
