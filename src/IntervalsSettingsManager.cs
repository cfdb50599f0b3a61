/*
 * Settings screen for the interval quiz. It loads each interval toggle and the arpeggio options
 * from saved prefs, keeps the buttons in step as they are released, and writes them back under
 * keys of the form "IntervalSetting-<name>". The arpeggiate toggle gates three direction buttons
 * (ascending, descending, both) that act as one radio group, stored as two flags. Changes stay in
 * PlayerPrefs until OnDoneButtonPressed flushes them and returns to MainScene.
 */
using UnityEngine;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class IntervalsSettingsManager : MonoBehaviour {

	/// <summary>
	/// Ordered like Intervals.IntervalName, because index i is cast to that enum to build each
	/// button's key.
	/// </summary>
	public MyToggleButton[] toggleButtons;
	public MyToggleButton arpeggiateButton;
	public MyToggleButton ascendingButton;
	public MyToggleButton descendingButton;
	public MyToggleButton bothButton;
	
	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForEndOfFrame();
		
		for( int i = 0; i < toggleButtons.Length; i++) {
			
			// In the free version this loop only disables premium intervals. Saved states are
			// loaded and release handlers attached only in the premium version.
			if ( !Globals.IsPremiumVersion() ) {
				
				if ( Intervals.IsIntervalPremium( (Intervals.IntervalName)i ) ) {
					toggleButtons[i].DisableAndShowPayVersionButton();
				}
				
			} else {
			
				toggleButtons[i].SetState( PlayerPrefs.GetInt( "IntervalSetting-" + ((Intervals.IntervalName)i).ToString() )> 0 );
				toggleButtons[i].OnReleaseButton += OnReleaseToggleButton;
			}
			
		}
		
		arpeggiateButton.SetState( PlayerPrefs.GetInt( "IntervalSetting-Arpeggiate" ) > 0 );
		arpeggiateButton.OnReleaseButton += OnReleaseArpeggiateButton;
		
		// The saved flags decide which direction button is lit. Both flags set lights "both",
		// ascending alone lights ascending, and anything else lights descending, including neither
		// flag ever being saved. With arpeggiate off, all three stay dark.
		if (arpeggiateButton.IsInToggledState) {
			
			bool asc = PlayerPrefs.GetInt("IntervalSetting-Ascending") > 0;
			bool desc = PlayerPrefs.GetInt("IntervalSetting-Descending") > 0;
			
			if ( asc && desc ) {
				
				bothButton.SetState( true );
				ascendingButton.SetState( false );
				descendingButton.SetState( false );
				
			} else if ( asc ) {
				
				bothButton.SetState( false );
				ascendingButton.SetState( true );
				descendingButton.SetState( false );
				
			} else {
				
				bothButton.SetState( false );
				ascendingButton.SetState( false );
				descendingButton.SetState( true );
			}
			
		} else {
			
			bothButton.SetState( false );
			ascendingButton.SetState( false );
			descendingButton.SetState( false ); 
		}
		
		ascendingButton.OnReleaseButton += OnReleaseAscendingButton;
		descendingButton.OnReleaseButton += OnReleaseDecendingButton;
		bothButton.OnReleaseButton += OnReleaseBothButton;
	}
	
	
	/////////////////// Toggle Buttons Logic /////////////////////
	
	
	void OnReleaseToggleButton( MyToggleButton sender, bool isToggledOn ) {
		
		// Reads every button's current state rather than the isToggledOn argument and saves each
		// as 1 or 0. If that leaves none on, the released button is switched back on and saved as
		// 1, so the quiz keeps at least one interval.
		bool atleastOneToggleOn = false;
		
		for ( int i = 0; i < toggleButtons.Length; i++ ) {
			
			bool isOn = toggleButtons[i].IsInToggledState;
			PlayerPrefs.SetInt("IntervalSetting-" + ((Intervals.IntervalName)i).ToString(), isOn?1:0);
			if ( isOn ) atleastOneToggleOn = true;
			
		}
		
		if ( !atleastOneToggleOn ) {
			
			for ( int i = 0; i < toggleButtons.Length; i++ ) {
				
				if ( toggleButtons[i] == sender ) {
					
					toggleButtons[i].SetState(true);
					PlayerPrefs.SetInt("IntervalSetting-" + ((Intervals.IntervalName)i).ToString(), 1);
					
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Saves the arpeggiate state, then repaints the direction buttons from the saved flags by the
	/// same rule as Start.
	/// </summary>
	void OnReleaseArpeggiateButton( MyToggleButton sender, bool isToggledOn ) {
		
		bool isOn = arpeggiateButton.IsInToggledState;
		PlayerPrefs.SetInt("IntervalSetting-Arpeggiate", isOn?1:0);
		
		if (arpeggiateButton.IsInToggledState) {
			
			bool asc = PlayerPrefs.GetInt("IntervalSetting-Ascending") > 0;
			bool desc = PlayerPrefs.GetInt("IntervalSetting-Descending") > 0;
			
			if ( asc && desc ) {
				
				bothButton.SetState( true );
				ascendingButton.SetState( false );
				descendingButton.SetState( false );
				
			} else if ( asc ) {
				
				bothButton.SetState( false );
				ascendingButton.SetState( true );
				descendingButton.SetState( false );
				
			} else {
				
				bothButton.SetState( false );
				ascendingButton.SetState( false );
				descendingButton.SetState( true );
			}
			
		} else {
			
			bothButton.SetState( false );
			ascendingButton.SetState( false );
			descendingButton.SetState( false ); 
		}
		
	}
	
	
	
	/// <summary>
	/// With arpeggiate off, the press is undone. If no other direction is lit, ascending is forced
	/// back on, so the group can't end with nothing selected. Otherwise the other two are cleared
	/// and the flags are saved as ascending = isOn and descending = its opposite; for example, isOn
	/// true stores 1 and 0.
	/// </summary>
	void OnReleaseAscendingButton( MyToggleButton sender, bool isToggledOn ) {
		
		if (!arpeggiateButton.IsInToggledState) {
			
			ascendingButton.SetState( false );
			return;
		}
		
		bool isOn = ascendingButton.IsInToggledState;
		
		if ( !bothButton.IsInToggledState 
		    && !descendingButton.IsInToggledState ) {
			
			ascendingButton.SetState( true );
			
		} else {
			
			bothButton.SetState( false );
			descendingButton.SetState( false );
			
			PlayerPrefs.SetInt("IntervalSetting-Ascending", isOn?1:0);
			PlayerPrefs.SetInt("IntervalSetting-Descending", isOn?0:1);
			
		}
		
	}
	
	/// <summary>
	/// Mirrors the ascending handler, storing descending = isOn and ascending = its opposite.
	/// </summary>
	void OnReleaseDecendingButton( MyToggleButton sender, bool isToggledOn ) {
		
		if (!arpeggiateButton.IsInToggledState) {
			
			descendingButton.SetState( false );
			return;
		}
		
		bool isOn = descendingButton.IsInToggledState;
		
		if ( !bothButton.IsInToggledState 
		    && !descendingButton.IsInToggledState ) {
			
			descendingButton.SetState( true );
			
		} else {
			
			bothButton.SetState( false );
			ascendingButton.SetState( false );
			
			PlayerPrefs.SetInt("IntervalSetting-Descending", isOn?1:0);
			PlayerPrefs.SetInt("IntervalSetting-Ascending", isOn?0:1);
			
		}
		
	}
	
	/// <summary>
	/// Stores both flags with the same value, so isOn true stores 1 and 1, which Start and the
	/// arpeggiate handler read back as "both".
	/// </summary>
	void OnReleaseBothButton( MyToggleButton sender, bool isToggledOn ) {
		
		if (!arpeggiateButton.IsInToggledState) {
			
			bothButton.SetState( false );
			return;
		}
		
		bool isOn = bothButton.IsInToggledState;
		
		if ( !ascendingButton.IsInToggledState 
		    && !descendingButton.IsInToggledState ) {
			
			bothButton.SetState( true );
			
		} else {
			
			descendingButton.SetState( false );
			ascendingButton.SetState( false );
			
			PlayerPrefs.SetInt("IntervalSetting-Descending", isOn?1:0);
			PlayerPrefs.SetInt("IntervalSetting-Ascending", isOn?1:0);
			
		}
		
	}

	/// <summary>
	/// Writes the pending prefs before MainScene loads and reads them.
	/// </summary>
	private void OnDoneButtonPressed(){
		PlayerPrefs.Flush();
		Application.LoadLevel("MainScene");
	}
	
}
