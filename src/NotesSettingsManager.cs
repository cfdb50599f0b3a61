/*
 * Settings screen for the note quiz. It loads each note toggle from "NoteSetting-<note>", saves
 * all of them whenever one is released, and flushes the prefs before returning to MainScene.
 */
using UnityEngine;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class NotesSettingsManager : MonoBehaviour {
	
	public MyButton doneButton;
	public MyToggleButton[] toggleButtons;
	
	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForEndOfFrame();
		
		for( int i = 0; i < toggleButtons.Length; i++) {
			toggleButtons[i].SetState( PlayerPrefs.GetInt( "NoteSetting-" + ((Notes)i).ToString() )> 0 );
			toggleButtons[i].OnReleaseButton += OnReleaseToggleButton;
		}
		
	}
	
	/// <summary>
	/// Reads every button's current state rather than isToggledOn. If none is left on, the released
	/// button is switched back on and saved, so the settings never end with no note on.
	/// </summary>
	void OnReleaseToggleButton( MyToggleButton sender, bool isToggledOn ) {
		
		bool atleastOneToggleOn = false;
		
		for ( int i = 0; i < toggleButtons.Length; i++ ) {
			
			bool isOn = toggleButtons[i].IsInToggledState;
			PlayerPrefs.SetInt("NoteSetting-" + ((Notes)i).ToString(), isOn?1:0);
			if ( isOn ) atleastOneToggleOn = true;
			
		}
		
		if ( !atleastOneToggleOn ) {
			
			for ( int i = 0; i < toggleButtons.Length; i++ ) {
				
				if ( toggleButtons[i] == sender ) {
					
					toggleButtons[i].SetState(true);
					PlayerPrefs.SetInt("NoteSetting-" + ((Notes)i).ToString(), 1);
					
				}
				
			}
			
		}
		
	}
	
	private void OnDoneButtonPressed(){
		PlayerPrefs.Flush();
		Application.LoadLevel("MainScene");
	}
	
	
}
