/*
 * Finds the objects named sky and smoke once in Start, then spins them in opposite directions
 * about their local up axes, at 1 and 2 degrees per second.
 */
using UnityEngine;

public class MainMenuPresentation : MonoBehaviour
{
	
	
	private GameObject m_goSky;
	private GameObject m_goSmoke;
	
	// Use this for initialization
	void Start ()
	{
		m_goSky = GameObject.Find ("sky");
		m_goSmoke = GameObject.Find ("smoke");
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_goSky.transform.Rotate (Vector3.up * Time.deltaTime * 1.0f);
		m_goSmoke.transform.Rotate (-Vector3.up * Time.deltaTime * 2.0f);
	}
}
