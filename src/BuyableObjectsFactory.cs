/*
 * Keeps a process-wide catalogue of purchasable power-ups and three equip slots, all in static
 * fields and built once from the game's XML data. InitBuyableObject loads the data, turns each
 * power-up node into a usable or permanent object, then fills Slot1 to Slot3 by matching the saved
 * equipped IDs against those lists. Later calls read and edit the same XML nodes through
 * GameDataRepository. SavePowerUpSlotOnFile writes the slots back and then saves the file. The
 * unlock and empty-slot helpers only edit the nodes in memory.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

public class BuyableObjectsFactory
{
	//---------------------------------------------------------
	// Constructors
	//--------------------------------------------------------- 

	public BuyableObjectsFactory()
	{

	}
 
	//---------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------

	private static ArrayList m_aPowerUpUsable = new ArrayList();
	private static ArrayList m_aPowerUpPermanent = new ArrayList();
	private static ArrayList m_aCowardSkins = new ArrayList();
	/// <summary>
	/// A fresh SlotPowerUp reports IsEmpty until FillSlot gives it an object.
	/// </summary>
	private static SlotPowerUp m_boSlot1 = new SlotPowerUp();
	private static SlotPowerUp m_boSlot2 = new SlotPowerUp();
	private static SlotPowerUp m_boSlot3 = new SlotPowerUp();
	private static bool m_bAlreadyInit = false;

	//---------------------------------------------------------
	// Member Properties
	//---------------------------------------------------------

	public static ArrayList UsablePowerUps
	{
		get
		{
			return m_aPowerUpUsable;
		}
	}
	
	public static ArrayList PowerUpPermanent
	{
		get
        {
			return m_aPowerUpPermanent;
		}
	}
	
	public static ArrayList CowardSkins
	{
		get
        {
			return m_aCowardSkins;
		}
	}
	
	public static SlotPowerUp Slot1
	{
		set
        {
			m_boSlot1 = value;
		}
		get
        {
			return m_boSlot1;
		}
	}
	
	public static SlotPowerUp Slot2
	{
		set
        {
			m_boSlot2 = value;
		}
		get
        {
			return m_boSlot2;
		}
	}
	
	public static SlotPowerUp Slot3
	{
		set
        {
			m_boSlot3 = value;
		}
		get
        {
			return m_boSlot3;
		}
	}
	
	//---------------------------------------------------------
	// Member Functions
	//---------------------------------------------------------

	public static void InitBuyableObject()        
	{
		// The flag is set before any parsing. A second call therefore returns at once even if the
		// first one threw partway, which leaves the lists partly filled.
		if (m_bAlreadyInit == false)
        {
			m_bAlreadyInit = true;
			
			GameDataRepository.LoadDataInformation();
			
			XmlNodeList lPowerUpsNodesAll = GameDataRepository.GetXMLPowerUpList();
			
			foreach (XmlNode lCurrentPowerUp in lPowerUpsNodesAll)
			{
				BuyableObject lObject = null;
	            
	            // Every power-up node must carry Type, TypeID, id, Name, Description, Cost,
	            // Unlocked and SpriteName. A missing attribute gives null from the attribute
	            // indexer, and the .Value access then throws.
	            string lType = lCurrentPowerUp.Attributes["Type"].Value;
				string lPowerUpTypeString = lCurrentPowerUp.Attributes["TypeID"].Value;
				int lObjectID = int.Parse(lCurrentPowerUp.Attributes["id"].Value);
				string lName = lCurrentPowerUp.Attributes["Name"].Value;
				string lDescription = lCurrentPowerUp.Attributes["Description"].Value;
				int lCost = int.Parse(lCurrentPowerUp.Attributes["Cost"].Value);
				bool lUnlocked = false;
				
				// Only the exact string "1" unlocks; any other text, such as "true", stays locked.
				if (lCurrentPowerUp.Attributes["Unlocked"].Value == "1")
                {
					lUnlocked = true;
				}
				
				string lSpriteName = lCurrentPowerUp.Attributes["SpriteName"].Value;
				
				if (lType == "OT_POWERUP_USABLE")
                {
					if (lPowerUpTypeString == "PPU_SPEEDUP")
                    {
						// Floats are parsed with the invariant culture, so "1.5" reads the same
						// under every locale; the int fields use int.Parse with the current
						// culture.
						float lDuration = float.Parse(lCurrentPowerUp.Attributes["Duration"].Value, CultureInfo.InvariantCulture);
						float lPower = float.Parse(lCurrentPowerUp.Attributes["Power"].Value, CultureInfo.InvariantCulture);
						lObject = new SpeedUpPowerUpUsable(lObjectID, lName , lDescription, lCost, lUnlocked, lSpriteName, lDuration, lPower);
					}
                    else if (lPowerUpTypeString == "PPU_SILENCE")
                    {
						float lDuration = float.Parse(lCurrentPowerUp.Attributes["Duration"].Value, CultureInfo.InvariantCulture);
						// The usable silence percentage is fixed at 100 here and is not read from
						// the node.
						float lSilencePercentage = 100;
						
						lObject = new SilentPowerUpUsable(lObjectID, lName , lDescription, lCost, lUnlocked, lSpriteName, lDuration, lSilencePercentage);
					}	
                    else if (lPowerUpTypeString == "PPU_INVISIBILITY")
                    {
						float lDuration = float.Parse(lCurrentPowerUp.Attributes["Duration"].Value, CultureInfo.InvariantCulture);
						lObject = new InvisibilityPowerUpUsable(lObjectID, lName , lDescription, lCost, lUnlocked, lSpriteName, lDuration);
					}
					
					m_aPowerUpUsable.Add(lObject);
				}
                else if (lType == "OT_POWERUP_PERMANENT")
                {
					if (lPowerUpTypeString == "PPU_SPEEDUP")
                    {
						float lPower = float.Parse(lCurrentPowerUp.Attributes["Power"].Value, CultureInfo.InvariantCulture);
						lObject = new SpeedUpPermanentPowerUp(lObjectID, lName , lDescription, lCost, lUnlocked, lSpriteName, lPower);
					}
                    else if (lPowerUpTypeString == "PPU_SILENCE")
                    {
						float lSilencePerc = float.Parse(lCurrentPowerUp.Attributes["SilentPerc"].Value, CultureInfo.InvariantCulture);
					}
					
					// Nodes whose TypeID built no object are left out of the permanent list.
					if (lObject != null)
					{
						m_aPowerUpPermanent.Add(lObject);
					}
				}
			}
			
			// Each equipped node holds one slot ID per attribute. If there are several such nodes,
			// the last matching ID seen for a slot is the one kept.
			XmlNodeList lPowerUpsEquiped = GameDataRepository.GetXMLPowerUpEquiped();
			
			foreach(XmlNode lCurrentPowerUpEquiped in lPowerUpsEquiped)
			{
				int lSlotPowerUp = 0;
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot1"].Value));
				
				// This is a linear search in which the first object with a matching ObjectID wins.
				// An ID with no match, such as the 0 written for an empty slot, leaves the slot as
				// it was.
				foreach(BuyableObject lBuyableObject in m_aPowerUpUsable)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot1.FillSlot(lBuyableObject);
						break;	
					}
				}
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot2"].Value));
				
				foreach(BuyableObject lBuyableObject in m_aPowerUpUsable)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot2.FillSlot(lBuyableObject);
						break;	
					}
				}
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot3"].Value));
				
				foreach(BuyableObject lBuyableObject in m_aPowerUpUsable)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot3.FillSlot(lBuyableObject);
						break;	
					}
				}
			}
			
			// The permanent list is searched after the usable one, so if an ID exists in both
			// lists, the permanent object ends up in the slot.
			foreach(XmlNode lCurrentPowerUpEquiped in lPowerUpsEquiped)
			{
				int lSlotPowerUp = 0;
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot1"].Value));
				
				foreach(BuyableObject lBuyableObject in m_aPowerUpPermanent)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot1.FillSlot(lBuyableObject);
						break;	
					}
				}
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot2"].Value));
				
				foreach(BuyableObject lBuyableObject in m_aPowerUpPermanent)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot2.FillSlot(lBuyableObject);
						break;	
					}
				}
				
				lSlotPowerUp = int.Parse((lCurrentPowerUpEquiped.Attributes["Slot3"].Value));
				
				foreach(BuyableObject lBuyableObject in m_aPowerUpPermanent)
				{
					if (lSlotPowerUp == lBuyableObject.ObjectID)
					{
						Slot3.FillSlot(lBuyableObject);
						break;	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Compares ObjectID against each filled slot only, so an empty slot's null object is never
	/// read.
	/// </summary>
	public static bool AlreadyEquiped(int iObjectID)
	{
		if (!Slot1.IsEmpty && Slot1.BuyableObjectAttached.ObjectID == iObjectID)
        {
			    return true;
		}
		if (!Slot2.IsEmpty && Slot2.BuyableObjectAttached.ObjectID == iObjectID)
        {
			return true;
		}
		if (!Slot3.IsEmpty && Slot3.BuyableObjectAttached.ObjectID == iObjectID)
        {
			return true;
		}
		
		return false;
	}
	
	public static void SavePowerUpSlotOnFile()
	{
		XmlNodeList lPowerUpsEquiped = GameDataRepository.GetXMLPowerUpEquiped();
		
		// Every equipped node receives the same three values. An empty slot is stored as "0",
		// which the load pass matches only if some object has ID 0.
		foreach(XmlNode lCurrentPowerUpEquiped in lPowerUpsEquiped)
		{
			if (!Slot1.IsEmpty)
			{
				lCurrentPowerUpEquiped.Attributes["Slot1"].Value = Slot1.BuyableObjectAttached.ObjectID.ToString();
			}
			else
			{
				lCurrentPowerUpEquiped.Attributes["Slot1"].Value = "0";
			}
			
			if (!Slot2.IsEmpty)
			{
				lCurrentPowerUpEquiped.Attributes["Slot2"].Value = Slot2.BuyableObjectAttached.ObjectID.ToString();
			}
			else
			{
				lCurrentPowerUpEquiped.Attributes["Slot2"].Value = "0";
			}
			
			if (!Slot3.IsEmpty)
			{
				lCurrentPowerUpEquiped.Attributes["Slot3"].Value = Slot3.BuyableObjectAttached.ObjectID.ToString();
			}
			else
			{
				lCurrentPowerUpEquiped.Attributes["Slot3"].Value = "0";
			}
		}
		
		// SaveDataFile runs only after all equipped nodes hold the new slot values.
		GameDataRepository.SaveDataFile();
	}
	
	public static void UnlockAndSavePowerUp(string iPowerUpID)
	{
		// The id is compared as text, so "7" and "07" differ. Only the first matching node is
		// changed. No SaveDataFile call is made here, and objects already built by
		// InitBuyableObject keep their old unlock state.
		XmlNodeList lPowerUpsNodesAll = GameDataRepository.GetXMLNodeList("POWERUP");
		
		foreach (XmlNode lCurrentPowerUp in lPowerUpsNodesAll)
		{
			if (lCurrentPowerUp.Attributes["id"].Value == iPowerUpID)
			{
				lCurrentPowerUp.Attributes["Unlocked"].Value = "1";
				break;
			}
		}
	}
	
	public static void SetPowerUpEmptyAndDontSave(int Slot)
	{
		XmlNodeList lPowerUpsEquiped = GameDataRepository.GetXMLPowerUpEquiped();
		// Slot 2 gives "Slot2". A number with no such attribute yields a null attribute, and the
		// assignment then throws. Only the XML is cleared; the static SlotPowerUp objects keep
		// their contents.
		string lSlotToUse = "Slot"+Slot.ToString();
		
		foreach(XmlNode lCurrentPowerUpEquiped in lPowerUpsEquiped)
		{
			lCurrentPowerUpEquiped.Attributes[lSlotToUse].Value = "0";
		}
	}
}
