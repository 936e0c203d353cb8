/*
 * Spins the object about the world up axis at 20 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class PowerUpObjectAnimation : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		transform.Rotate (Vector3.up * Time.deltaTime * 20.0f, Space.World);
	}
}
