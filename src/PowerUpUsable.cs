/// <summary>
/// Abstract base for usable power-ups, adding a usable-type tag and a duration to BuyableObject.
/// Subclass constructors set both fields. If they are left unset, Duration is 0 and the type is
/// PPU_SILENCE, the enum's 0 value. Its subclasses are the objects that InitBuyableObject puts in
/// the usable list and matches first when filling slots.
/// </summary>
public abstract class PowerUpUsable : BuyableObject
{
	//---------------------------------------------------------
	// Constructors
	//--------------------------------------------------------- 

	protected PowerUpUsable()
	{
	}

	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------

	protected POWERUPUSABLE_TYPE m_enPowerUpUsableType;
	protected float m_fDuration;

	//---------------------------------------------------------
	// Enums
	//---------------------------------------------------------
	
	public enum POWERUPUSABLE_TYPE
	{
		PPU_SILENCE = 0,
		PPU_SPEEDUP,
		PPU_INVISIBILITY
	};

	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------

	public POWERUPUSABLE_TYPE PowerUpUsableType 
	{
		get
		{
			return m_enPowerUpUsableType;
		}
	}
	
	public float Duration
	{
		get
		{
			return m_fDuration;
		}
	}

	//---------------------------------------------------------
	// Member Functions
	//---------------------------------------------------------
}
