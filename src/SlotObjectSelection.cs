/*
 * Sends a click on a power-up slot button to a handler that depends on the scene. In the shop
 * scene it goes to ShopGUIManager.OnBuyEquipObject; elsewhere it goes to
 * PowerUpManager.OnUsePowerUpSlot. Either way, this button's GameObject is passed.
 */
using UnityEngine;

public class SlotObjectSelection : MonoBehaviour
{
    public enum SLOTNUM
    {
        SLOT_1 = 0,
        SLOT_2 = 1,
        SLOT_3 = 2,
    }

    private GameplayStatus m_cGameplayStatus;
    public SlotObjectSelection.SLOTNUM m_enSlot;

    // Use this for initialization
	void Start () 
    {
        // The level's GameplayStatus is looked up only outside the shop scene.
        if( Application.loadedLevelName != "ShopGameScreen" )
        {
            m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnBuyableObjectSelected()
    {
        if( Application.loadedLevelName == "ShopGameScreen")
        {
            GameObject.Find("Main Camera").GetComponent<ShopGUIManager>().OnBuyEquipObject(this.gameObject);
        }
        else
        {
            GameObject.Find("InGameGUI").GetComponent<PowerUpManager>().OnUsePowerUpSlot(this.gameObject);
        }
    }
}
