using UnityEngine;

public class BuyableObjectSelection : MonoBehaviour
{
    private BuyableObject m_boAttached;
    
    public BuyableObject BuyableObjectAttached
    {
        get{ return m_boAttached; }
        set{ m_boAttached = value; }
    }

    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnBuyableObjectSelected()
    {
        GameObject.Find("Main Camera").GetComponent<ShopGUIManager>().OnSelectBuyableObject(m_boAttached);
    }
}
