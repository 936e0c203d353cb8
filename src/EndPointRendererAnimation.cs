/*
 * Spins the object continuously about its local axis between X and Y at 200 degrees per second,
 * independent of frame rate.
 */
using UnityEngine;


public class EndPointRendererAnimation : MonoBehaviour
{
	private Vector3 m_vRotationVector = new Vector3(1.0f, 1.0f, 0.0f);

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		transform.Rotate (m_vRotationVector, Time.deltaTime * 200.0f);
	}
}
