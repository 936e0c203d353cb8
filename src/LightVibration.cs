/*
 * Each frame sets x to a random value within 0.5 units of the current x, while y and z keep their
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
		m_vPosition.x = Random.Range (transform.position.x - 0.5f, transform.position.x + 0.5f);

		transform.position = m_vPosition;
	}
}
