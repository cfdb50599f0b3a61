using UnityEngine;
using System.Collections;

public class ChordsSettingsManager : MonoBehaviour {

	public MyToggleButton[] toggleButtons;

	// Use this for initialization
	private IEnumerator Start () {
	
		// Waits until the buttons have set up before they get their saved state.
		yield return new WaitForEndOfFrame();
		
		for(int i = 0 ; i < toggleButtons.Length; i++)
		{
			if(Globals.IsPremiumVersion())
			{
				// Toggle i reads the key of chord i, so the button order must match the enum
				// order.
				toggleButtons[i].SetState(PreviewLabs.PlayerPrefs.GetInt("ChordSetting-" + ((Chords.ChordName)i).ToString()) > 0);
				toggleButtons[i].OnReleaseButton += OnReleaseToggleButton;
			}
			else if(Chords.IsChordPremium((Chords.ChordName)i))
			{
				toggleButtons[i].DisableAndShowPayVersionButton();
			}
		}
	}

	void OnReleaseToggleButton (MyToggleButton sender, bool isToggledOn)
	{
		bool anyButtonIsToggled = false;
		
		for(int i = 0 ; i < toggleButtons.Length; i++)
		{
			bool isToggledState = toggleButtons[i].IsInToggledState;
			PreviewLabs.PlayerPrefs.SetInt("ChordSetting-" + ((Chords.ChordName)i).ToString(), isToggledState ? 1 : 0 );
			if(isToggledState)
			{
				anyButtonIsToggled = true;
			}
		}

		// At least one chord must stay on, because a question picks from the active chords.
		if(!anyButtonIsToggled)
		{
			for(int i = 0 ; i < toggleButtons.Length; i++)
			{
				if(toggleButtons[i] == sender)
				{
					toggleButtons[i].SetState(true);
					PreviewLabs.PlayerPrefs.SetInt("ChordSetting-" + ((Chords.ChordName)i).ToString(), 1);
				}
			}
		}
	}

	private void OnDoneButtonPressed()
	{
		// Save before the scene changes.
		PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel("MainScene");
	}
}
