/*
 * Credits screen whose only action loads the main menu scene when back is clicked.
 */
using UnityEngine;

public class CreditsGameScreenGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClickBackToHomeClick()
    {
        GUILoadingBehaviour.GoToScene("MainMenuScreen", false);
    }
}
