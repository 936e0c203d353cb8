/*
 * Runs the shop screen. It lists purchasable power-ups, shows a detail panel for the chosen one,
 * and buys, equips or clears the three power-up slots through a confirmation dialog. Start loads
 * BuyableObjectsFactory data, shows the icons of filled slots and the coin total, and fills the
 * list with usable power-ups. Entry clicks arrive through OnSelectBuyableObject and slot clicks
 * through OnBuyEquipObject, which stores a pending request. OnConfirmButtonClick then carries out
 * that request and saves user and slot data. The selected object, slot and request type are shared
 * fields, so placing an object in an empty slot needs an earlier selection.
 */
using UnityEngine;
using System.Collections;

public class ShopGUIManager : MonoBehaviour
{
    /// <summary>
    /// DETAILS marks the detail panel as open; the other values choose which list
    /// FillAndUpdateEntries shows.
    /// </summary>
    private enum GUISHOPSTATE
    {
        SKINS = 0,

        POWERUP_USABLE,
        POWERUP_PERMANENT,

        DETAILS,
    }

    /// <summary>
    /// Pending action, chosen by OnBuyEquipObject and carried out by OnConfirmButtonClick.
    /// </summary>
    private enum REQUESTCONFIRMTYPE
    {
        RCT_BUYOBJECT_USABLE = 0,
        RCT_BUYOBJECT_PERMANENT,
        RCT_EQUIPOBJECT_PERMANENT,
        RCT_ALREADYEQUIPED_PERMANENT,
        RCT_BUYOBJECT_SKIN,
        RCT_CANTBUYOBJECT,
        RCT_RELEASE_SLOT,
    }

    private GUISHOPSTATE m_enCurrenState;
    private REQUESTCONFIRMTYPE m_enRequestType;
    private int m_iPageNumbers;
    private BuyableObject m_boCurrentObjectSelected;
    /// <summary>
    /// The slot data and its GUI button for the last slot clicked. Both are kept until a later slot
    /// click replaces them.
    /// </summary>
    private SlotPowerUp m_spuPowerUpSlotCurrent;
    private GameObject m_goSlotSelected;
    
    /**
     * \brief Objects on the GUI
     * */
    public GameObject[] m_aEntriesSlot;
    public GameObject m_goEntriesGroup;
    public GameObject m_goEntryDetails;
    public GameObject m_goEntrySpriteIcon;
    public GameObject m_goEntryDescriptionLabel;
    public GameObject m_goCoinsLabel;
    public GameObject m_goEntryCost;
    public GameObject m_goSlot1;
    public GameObject m_goSlot2;
    public GameObject m_goSlot3;
    public GameObject m_goEquip;
    public GameObject m_goEntryTitle;

    public GameObject m_goWindowsMessage;

    /**
     * \brief  Default methods
     */
    void Start () 
	{
        // Must run before the Slot and list reads below.
        BuyableObjectsFactory.InitBuyableObject();

        m_enCurrenState = GUISHOPSTATE.POWERUP_USABLE;

        // Empty slots keep the scene's default look. Filled ones show the equipped icon and clear
        // their label.
        if( BuyableObjectsFactory.Slot1.IsEmpty == false)
        {
            m_goSlot1.GetComponent<UISprite>().spriteName   = BuyableObjectsFactory.Slot1.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot1.GetComponent<UIButton>().normalSprite = BuyableObjectsFactory.Slot1.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot1.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
        }
        
        if (BuyableObjectsFactory.Slot2.IsEmpty == false)
        {
            m_goSlot2.GetComponent<UISprite>().spriteName = BuyableObjectsFactory.Slot2.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot2.GetComponent<UIButton>().normalSprite = BuyableObjectsFactory.Slot2.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot2.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
        }

        if (BuyableObjectsFactory.Slot3.IsEmpty == false)
        {
            m_goSlot3.GetComponent<UISprite>().spriteName   = BuyableObjectsFactory.Slot3.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot3.GetComponent<UIButton>().normalSprite = BuyableObjectsFactory.Slot3.BuyableObjectAttached.SpriteNameIcon;
            m_goSlot3.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
        }

     
        m_goCoinsLabel.GetComponent<UILabel>().text = UserPropertiesManager.Coins.ToString();
        FillAndUpdateEntries();
	}

	void Update () 
	{
	}
    /**************************************************************************************************/

    private void CleanEntries()
    {
        //Desactivate slot entries
        for( int iIndex = 0; iIndex < m_aEntriesSlot.Length; ++iIndex )
        {
            // Hides every entry, so entries not refilled stay hidden when the new list is shorter.
            NGUITools.SetActive(m_aEntriesSlot[iIndex].gameObject, false);
        }
    }

    private void FillAndUpdateEntries()
    {
        CleanEntries();
        ArrayList aToUse = null;
        switch( m_enCurrenState )
        {
            case GUISHOPSTATE.SKINS:
                {
                    aToUse = BuyableObjectsFactory.CowardSkins;
                    break;
                }
            case GUISHOPSTATE.POWERUP_USABLE:
                {
                    aToUse = BuyableObjectsFactory.UsablePowerUps;
                    break;
                }
            case GUISHOPSTATE.POWERUP_PERMANENT:
                {
                    aToUse = BuyableObjectsFactory.PowerUpPermanent;
                    break;
                }
        }

        m_iPageNumbers = aToUse.Count / m_aEntriesSlot.Length;
        int iStart = 0;
        int iEnd = iStart + m_aEntriesSlot.Length;

        // iStart is fixed at 0, so only the first items show, one per entry. With 5 objects and 8
        // entries, entries 0 to 4 are filled and 5 to 7 stay hidden.
        if (iEnd > aToUse.Count)
        {
            iEnd = aToUse.Count;
        }

        for (int iIndex = iStart; iIndex < iEnd; ++iIndex)
        {
            BuyableObject cObReal = (BuyableObject)(aToUse[iIndex - iStart]);
            GameObject goEntry = m_aEntriesSlot[iIndex];
            // Hands the object to the entry's BuyableObjectSelection, so a click on the entry
            // reports it back through OnSelectBuyableObject.
            goEntry.GetComponent<BuyableObjectSelection>().BuyableObjectAttached = cObReal;
            NGUITools.SetActive(goEntry, true);
            goEntry.GetComponent<UISprite>().spriteName = cObReal.SpriteNameIcon;
            goEntry.GetComponent<UIButton>().normalSprite = cObReal.SpriteNameIcon;
            goEntry.transform.FindChild("Label").GetComponent<UILabel>().text = cObReal.Name;

            // Locked objects show their price; unlocked ones hide the cost icon.
            if (cObReal.UnLocked == false)
            {
                NGUITools.SetActive(goEntry.transform.FindChild("CostIcon").gameObject, true);
                goEntry.transform.FindChild("CostIcon").transform.FindChild("Label").GetComponent<UILabel>().text = cObReal.Cost.ToString();
            }
            else
            {
                NGUITools.SetActive(goEntry.transform.FindChild("CostIcon").gameObject, false);
            }
        }
    }

    /**
     * \brief External methods
     * */
    public void OnSelectBuyableObject(BuyableObject iObject)
    {
        m_boCurrentObjectSelected = iObject;
        // Switching to DETAILS makes the back button close the panel instead of leaving the shop.
        m_enCurrenState = GUISHOPSTATE.DETAILS;
        NGUITools.SetActive(m_goEntryDetails, true);
        m_goEntryTitle.GetComponent<UILabel>().text = iObject.Name;
        m_goEntryDescriptionLabel.GetComponent<UILabel>().text = iObject.Description;
        m_goEntrySpriteIcon.GetComponent<UISprite>().spriteName = iObject.SpriteNameIcon;
        
        // Only an unlocked permanent power-up reads as sold; every other object shows its cost.
        if (iObject.UnLocked == true && iObject.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_PERMANENT)
        {
            m_goEntryCost.transform.FindChild("Label").GetComponent<UILabel>().text = "sold";
        }
        else
        {
            m_goEntryCost.transform.FindChild("Label").GetComponent<UILabel>().text = iObject.Cost.ToString();
        }
    }

    public void OnBackClickButton()
    {
        if (m_enCurrenState == GUISHOPSTATE.DETAILS)
        {
            NGUITools.SetActive(m_goEntryDetails, false);
            // Returns to the list for the selected object's kind; any type other than permanent
            // goes to the usable list. The entries themselves are not refilled.
            m_enCurrenState = (m_boCurrentObjectSelected.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_PERMANENT) ? GUISHOPSTATE.POWERUP_PERMANENT : GUISHOPSTATE.POWERUP_USABLE;
        }
        else
        {
            GUILoadingBehaviour.GoToScene("MainMenuScreen", false);
        }
    }

    public void OnGoToMainMenuScreenClick()
    {
        GUILoadingBehaviour.GoToScene("MainMenuScreen", false);
    }

    public void OnBuyEquipObject(GameObject iSlot)
    {
        // Slots are matched by GameObject name, and any name other than the first two maps to
        // Slot3.
        if( iSlot.name == "PowerUpSlot1" )
        {
            m_spuPowerUpSlotCurrent = BuyableObjectsFactory.Slot1;
        }
        else if(iSlot.name == "PowerUpSlot2")
        {
            m_spuPowerUpSlotCurrent = BuyableObjectsFactory.Slot2;
        }
        else
        {
            m_spuPowerUpSlotCurrent = BuyableObjectsFactory.Slot3;
        }

        m_goSlotSelected = iSlot;

        if( m_spuPowerUpSlotCurrent.IsEmpty == true )
        {
            // With nothing selected there is nothing to put in the empty slot, so the click is
            // ignored.
            if (m_boCurrentObjectSelected == null)
            {
                return;
            }

            if (m_boCurrentObjectSelected.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_PERMANENT)
            {
                // An owned permanent power-up is equipped at no cost unless AlreadyEquiped reports
                // it is already in a slot.
                if (m_boCurrentObjectSelected.UnLocked == true)
                {
                    if (BuyableObjectsFactory.AlreadyEquiped(m_boCurrentObjectSelected.ObjectID) == false)
                    {
                        ShowWindowsMessage("Are you sure?", true, true);
                        m_enRequestType = REQUESTCONFIRMTYPE.RCT_EQUIPOBJECT_PERMANENT;
                    }
                    else
                    {
                        // Only the confirm button shows, and confirming this request type changes
                        // no slot.
                        ShowWindowsMessage("Already Equiped!", true, false);
                        m_enRequestType = REQUESTCONFIRMTYPE.RCT_ALREADYEQUIPED_PERMANENT;
                    }
                }
                else
                {
                    // An object is affordable when its cost equals the coins exactly: a cost of 50
                    // with 50 coins passes.
                    if (m_boCurrentObjectSelected.Cost <= UserPropertiesManager.Coins)
                    {
                        ShowWindowsMessage("Are you sure?", true, true);
                        m_enRequestType = REQUESTCONFIRMTYPE.RCT_BUYOBJECT_PERMANENT;
                    }
                    else
                    {
                        // Shows a cancel-only dialog. The request type is still stored, but it has
                        // no confirm action.
                        ShowWindowsMessage("You don't have enough money!", false, true);
                        m_enRequestType = REQUESTCONFIRMTYPE.RCT_CANTBUYOBJECT;
                    }
                }
            }
            else if (m_boCurrentObjectSelected.Type == BuyableObject.OBJECTTYPE.OT_POWERUP_USABLE)
            {
                if (m_boCurrentObjectSelected.Cost <= UserPropertiesManager.Coins)
                {
                    ShowWindowsMessage("Are you sure?", true, true);
                    m_enRequestType = REQUESTCONFIRMTYPE.RCT_BUYOBJECT_USABLE;
                }
                else
                {
                    ShowWindowsMessage("You don't have enough money!", false, true);
                    m_enRequestType = REQUESTCONFIRMTYPE.RCT_CANTBUYOBJECT;
                }
            }
        }
        else
        {
            
            // Clicking a filled slot always offers to clear it, whatever is selected.
            ShowWindowsMessage("Are you sure?!", true, true);
            m_enRequestType = REQUESTCONFIRMTYPE.RCT_RELEASE_SLOT;
        }
    }

    public void OnConfirmButtonClick()
    {
        //Buy Coward Skins
        //Buy/Equip Powerups
        switch (m_enRequestType)
        {
            case REQUESTCONFIRMTYPE.RCT_BUYOBJECT_USABLE:
                {
                    // Usable power-ups are charged every time they fill a slot and are not marked
                    // unlocked here.
                    m_spuPowerUpSlotCurrent.FillSlot(m_boCurrentObjectSelected);
                    UserPropertiesManager.SubtractCoins(m_boCurrentObjectSelected.Cost);

                    m_goSlotSelected.GetComponent<UISprite>().spriteName = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.GetComponent<UIButton>().normalSprite = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;

                    m_goCoinsLabel.GetComponent<UILabel>().text = UserPropertiesManager.Coins.ToString();

                    BuyableObjectsFactory.SavePowerUpSlotOnFile();

                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_BUYOBJECT_PERMANENT:
                {
                    m_spuPowerUpSlotCurrent.FillSlot(m_boCurrentObjectSelected);
                    UserPropertiesManager.SubtractCoins(m_boCurrentObjectSelected.Cost);

                    // A permanent purchase unlocks the object, so later clicks on an empty slot
                    // take the free equip path.
                    m_boCurrentObjectSelected.UnLocked = true;

                    m_goSlotSelected.GetComponent<UISprite>().spriteName = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.GetComponent<UIButton>().normalSprite = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;

                    m_goCoinsLabel.GetComponent<UILabel>().text = UserPropertiesManager.Coins.ToString();

                    BuyableObjectsFactory.UnlockAndSavePowerUp(m_boCurrentObjectSelected.ObjectID.ToString());

                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_EQUIPOBJECT_PERMANENT:
                {
                    // Equipping an owned permanent power-up leaves the coin total unchanged.
                    m_spuPowerUpSlotCurrent.FillSlot(m_boCurrentObjectSelected);

                    m_goSlotSelected.GetComponent<UISprite>().spriteName = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.GetComponent<UIButton>().normalSprite = m_boCurrentObjectSelected.SpriteNameIcon;
                    m_goSlotSelected.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;

                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_BUYOBJECT_SKIN:
                {
                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_RELEASE_SLOT:
                {
                    m_spuPowerUpSlotCurrent.SetEmpty();
                    
                    m_goSlotSelected.GetComponent<UISprite>().spriteName = "empty_slot";
                    m_goSlotSelected.GetComponent<UIButton>().normalSprite = "empty_slot";

                    // Maps the button back to slot number 1 to 3 by name; 0 is passed on if none
                    // matches.
                    int iSlotSelected = 0;
                    if( m_goSlotSelected.name == m_goSlot1.name)
                    {
                        iSlotSelected = 1;
                    }
                    else if( m_goSlotSelected.name == m_goSlot2.name )
                    {
                        iSlotSelected = 2;
                    }
                    else if (m_goSlotSelected.name == m_goSlot3.name)
                    {
                        iSlotSelected = 3;
                    }

                    BuyableObjectsFactory.SetPowerUpEmptyAndDontSave(iSlotSelected);

                    GameDataRepository.SaveDataFile();

                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_ALREADYEQUIPED_PERMANENT:
                {
                    break;
                }
            case REQUESTCONFIRMTYPE.RCT_CANTBUYOBJECT:
                {
                    break;
                }
        }

        // These steps run for every request type, including those with no action. Confirming
        // therefore always closes the dialog and writes user and slot data.
        NGUITools.SetActive(m_goWindowsMessage, false);

        UserPropertiesManager.SaveUserPropertiesOnFile();
        BuyableObjectsFactory.SavePowerUpSlotOnFile();
    }

    public void OnCancelButtonClick()
    {
        // Cancel leaves the pending request and selected slot stored; the next slot click
        // overwrites them.
        NGUITools.SetActive(m_goWindowsMessage, false);
        
    }

    public void OnShowPowerUpClick()
    {
        // The state is set before refilling because FillAndUpdateEntries picks its list from it.
        m_enCurrenState = GUISHOPSTATE.POWERUP_USABLE;
        FillAndUpdateEntries();
    }

    public void OnShowAbilitiesClick()
    {
        m_enCurrenState = GUISHOPSTATE.POWERUP_PERMANENT;
        FillAndUpdateEntries();
    }

    /// <summary>
    /// The flags choose which dialog buttons are visible, and the text goes to the Label under
    /// Background.
    /// </summary>
    private void ShowWindowsMessage(string iMessage, bool iConfirmButton, bool iCancelButton)
    {
        NGUITools.SetActive(m_goWindowsMessage, true);
        m_goWindowsMessage.transform.FindChild("Background").transform.FindChild("Label").GetComponent<UILabel>().text = iMessage;
        NGUITools.SetActive(m_goWindowsMessage.transform.FindChild("Background").transform.FindChild("BtnConfirm").gameObject, iConfirmButton);
        NGUITools.SetActive(m_goWindowsMessage.transform.FindChild("Background").transform.FindChild("BtnCancel").gameObject, iCancelButton);
    }

    public void OnFacebookButtonClick()
    {
        Application.OpenURL("https://www.facebook.com/example.page");
    }
}
