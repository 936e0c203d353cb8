/*
 * Fires a one-shot gameplay message when the protagonist comes within reach of this button. Start
 * caches the protagonist and the level's GameplayStatus, then builds the argument list for the
 * message. FixedUpdate checks the distance on each physics step and disarms the button on first
 * contact.
 */
using UnityEngine;

public class ActionPointButton : MonoBehaviour
{
    public enum ACTIONBUTTONTYPE
    {
        ABT_OPENDOOR = 0,
        ABT_ACTIVETRAP,
    }

    public ACTIONBUTTONTYPE m_enActionTypeID;

    public GameObject [] m_goDestinations;
    
    private GameObject m_goProtagonist;
    private GameplayStatus m_gsGameplayStatus;
    private bool m_bIsActive = true;
    private float m_fDistance = 1.0f;
    /// <summary>
    /// Argument list sent with the message: this button's name first, then each destination's name
    /// in array order.
    /// </summary>
    private StateArgment m_saArgumentToSend;

    // Use this for initialization
	void Start () 
    {
        m_goProtagonist  = GameObject.Find("Protagonist");
        m_gsGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        m_saArgumentToSend = new StateArgment();
        m_saArgumentToSend.AddArgment(this.name);

        for (int iIndexDes = 0; iIndexDes < m_goDestinations.Length; ++iIndexDes)
        {
            m_saArgumentToSend.AddArgment(m_goDestinations[iIndexDes].name);
        }
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (m_bIsActive == true)
        {
            // The squared distance is compared with m_fDistance, so that value acts as a squared
            // radius. At 1.0, an offset of (0.6, 0.7, 0) gives 0.85 and triggers.
            if( (this.transform.position - m_goProtagonist.transform.position).sqrMagnitude < m_fDistance)
            {
                // Cleared before sending, so the message goes out only once per load even if the
                // protagonist stays in range.
                m_bIsActive = false;
                if (m_enActionTypeID == ACTIONBUTTONTYPE.ABT_OPENDOOR)
                m_gsGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR, m_saArgumentToSend);
            }
        }
	}
}
