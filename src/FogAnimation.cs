/*
 * Scrolls the renderer's main texture horizontally by m_fSpeed UV units per second; the offset
 * keeps growing and is never reset.
 */
using UnityEngine;

public class FogAnimation : MonoBehaviour
{
	
	public float m_fSpeed = 0.001f;
	private Vector2 m_vOffset = new Vector2 (0.0f, 0.0f);
	
	
	/// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_vOffset.x += Time.deltaTime * m_fSpeed;
		renderer.material.mainTextureOffset = m_vOffset;
	}
}
