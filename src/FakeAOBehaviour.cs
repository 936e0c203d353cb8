using UnityEngine;

public class FakeAOBehaviour : MonoBehaviour {
	
	private Vector3 m_vOriginalPosition;
	
	// Use this for initialization
	void Start () 
	{
		m_vOriginalPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = m_vOriginalPosition;
	}
}
