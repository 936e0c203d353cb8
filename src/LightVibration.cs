/*
 * Each frame sets x to a random value within 0.5 units of the starting x, while y and z keep their
 * starting values.
 */
using UnityEngine;

public class LightVibration: MonoBehaviour
{
	private Vector3 m_vPosition;
	
	// Use this for initialization
	void Start ()
	{
		m_vPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = new Vector3(Random.Range (m_vPosition.x - 0.5f, m_vPosition.x + 0.5f), m_vPosition.y, m_vPosition.z);
	}
}
