/*
 * Darkens one material of the protagonist's model while the protagonist is near this point, and
 * sets it back to white once the protagonist leaves. The two flags act as a two-state switch, so
 * the color is written only when the state changes.
 */
using UnityEngine;

public class HidingPointBehaviour : MonoBehaviour 
{
	private GameObject m_goProtagonist;
	private bool m_bIsAlSettedIn;
	public float m_fRange = 1.8f;

	private Color m_cColorOut = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color m_cColorIn = Color.black;
	private bool m_bIsAlSettedOut = true;
	
	// Use this for initialization
	void Start ()
	{
		m_goProtagonist = GameObject.Find("Protagonist").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void FixedUpdate()
	{
		
		if (!m_bIsAlSettedIn)
		{
			float fDist = (transform.position - m_goProtagonist.transform.position).sqrMagnitude;

			// fDist is a squared distance but the range is compared unsquared, so the default 1.8
			// means a radius of about 1.34 units.
			if (fDist < m_fRange) 
			{
				m_goProtagonist.transform.Find("PALADINO").transform.Find("paladino").renderer.materials[1].color = m_cColorIn;
				m_bIsAlSettedIn = true;
				m_bIsAlSettedOut = false;
			}
		}
		else if (!m_bIsAlSettedOut)
		{
			float fDist = (transform.position - m_goProtagonist.transform.position).sqrMagnitude;

			if (fDist > m_fRange) 
			{
				m_goProtagonist.transform.Find("PALADINO").transform.Find("paladino").renderer.materials[1].color = m_cColorOut;
				m_bIsAlSettedOut = true;
				m_bIsAlSettedIn = false;
			}
		}
	}
}
