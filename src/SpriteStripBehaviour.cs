/*
 * Plays a sprite strip by shifting the material's horizontal texture offset one sprite width every
 * m_fTimeLimit seconds, optionally turning the object to face the main camera at each step.
 */
using UnityEngine;

public class SpriteStripBehaviour : MonoBehaviour
{
	public float m_fSpritesNumbers = 1.0f;
	public float m_fTimeLimit = 0.06f;
	public bool m_bPicture = true;

	private float m_fSegments;
	private float m_fOffset;
	private float m_fNextTime;
	
	private Vector2 m_vTextureOffset = new Vector2 (0.0f, 0.0f);
	
	// Use this for initialization
	void Start ()
	{
		// Width of one sprite in UV units, e.g. 4 sprites give 0.25; m_fSpritesNumbers must not be
		// zero.
		m_fSegments = 1.0f / m_fSpritesNumbers;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.time > m_fNextTime) {
			m_fNextTime = Time.time + m_fTimeLimit;
		
			m_fOffset = m_fOffset + m_fSegments;
			m_vTextureOffset.x = m_fOffset;
			renderer.material.mainTextureOffset = m_vTextureOffset;

			if(m_bPicture)
			{
				transform.LookAt(Camera.main.transform.position);
			}
		}
	}
}
