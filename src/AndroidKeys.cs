using UnityEngine;

public class AndroidKeys : MonoBehaviour
{
	void Awake ()
	{
		// Kept alive across scene loads, so one instance handles the back and menu keys in every
		// scene.
		DontDestroyOnLoad (this);
	}
	
	void Update ()
	{
		if(Input.GetKeyDown (KeyCode.Escape) == true)
		{
			// The back key in a settings scene returns to MainScene, which brings back the mode that
			// was shown. Help returns to whatever scene opened it. Any other scene quits the app.
			if (Application.loadedLevelName.Equals ("ChordsSettingsScene"))
				Application.LoadLevel ("MainScene");
			else if (Application.loadedLevelName.Equals ("IntervalsSettingsScene"))
				Application.LoadLevel ("MainScene");
			else if (Application.loadedLevelName.Equals ("NotesSettingsScene"))
				Application.LoadLevel ("MainScene");
			else if (Application.loadedLevelName.Equals ("ScalesSettingsScene"))
				Application.LoadLevel ("MainScene");
			else if (Application.loadedLevelName.Equals ("HelpScene"))
				Application.LoadLevel (HelpSceneManager.prevLoadedScene);
			else
				Application.Quit();
		}
		else if(Input.GetKeyDown (KeyCode.Menu) == true)
		{
			// The current scene index must be stored before loading Help, because Help's back key
			// reads it to return here. In Help itself it is kept, so back still leaves Help.
			if (!Application.loadedLevelName.Equals ("HelpScene"))
				HelpSceneManager.prevLoadedScene = Application.loadedLevel;
			Application.LoadLevel ("HelpScene");
		}
	}
}
