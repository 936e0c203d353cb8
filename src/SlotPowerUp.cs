/// <summary>
/// One equip slot holding at most one BuyableObject reference. Emptiness is derived, not stored:
/// IsEmpty is true exactly when the reference is null. So FillSlot(null) and SetEmpty both empty
/// the slot, and FillSlot replaces any earlier object without checks. IsActive is a separate flag
/// that neither FillSlot nor SetEmpty changes.
/// </summary>
public class SlotPowerUp
{
	//---------------------------------------------------------
	// Constructors
	//--------------------------------------------------------- 

	public SlotPowerUp()
	{
	}	

	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------

	BuyableObject m_boBuyableObject;
	bool m_bIsEmpty = false;
	bool m_bIsActive = false;
	
	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------

	public bool IsEmpty
	{
		get
        {
			if (m_boBuyableObject == null)
            {
				return true;
			}
			else
            {
				return false;
			}
		}
	}

	public bool IsActive
	{
		set
        {
			m_bIsActive = value;
		}
		get
        {
			return m_bIsActive;
		}
	}

	public BuyableObject BuyableObjectAttached
	{
		get
        {
			return m_boBuyableObject;
		}
	}
	
	//---------------------------------------------------------
	// Member Functions
	//---------------------------------------------------------	
		
	public void SetEmpty()
	{
		m_boBuyableObject = null;	
	}
	
	public void FillSlot(BuyableObject iObject)
	{
		m_boBuyableObject = iObject;	
	}	
}
