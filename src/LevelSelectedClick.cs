/*
 * Forwards a level-slot click to the main camera's selection manager, passing the slot's visible
 * level number text, which the manager parses as a one-based level.
 */
using UnityEngine;

public class LevelSelectedClick : MonoBehaviour 
{
	WorldAndLevelSelectionGUIManager m_uiWorldAndLevelSelectionGUIManager = null;

	// Use this for initialization
	void Start () 
	{
		m_uiWorldAndLevelSelectionGUIManager = Camera.main.GetComponent<WorldAndLevelSelectionGUIManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnLevelSelectedClick()
	{
		string	lLevelSelected = transform.FindChild("LevelNumberLabel").GetComponent<UILabel>().text;
		
		m_uiWorldAndLevelSelectionGUIManager.OnLevelSelectedClick(lLevelSelected);
	}
}
