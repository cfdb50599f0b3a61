/*
 * Stores the current level index in HelpSceneManager, then loads the help scene.
 */
using UnityEngine;

public class HelpBtn : MonoBehaviour {

	private void OnHelpButtonPressed()
	{
		HelpSceneManager.prevLoadedScene = Application.loadedLevel;
		Application.LoadLevel("HelpScene");
	}

}
