/*
 * Drives the scales settings scene. Toggle i corresponds to the scale whose enum value is i,
 * stored under "ScalesSetting-" plus its name, and a separate toggle stores the note-randomizing
 * flag. The program manager reads these same keys when it starts.
 */
using UnityEngine;
using System.Collections;

public class ScalesSettingsManager : MonoBehaviour {

	public MyToggleButton[] toggleButtons;
	public MyToggleButton randomizeNotesButton;

	// Use this for initialization
	private IEnumerator Start () {
	
		// Buttons are read and wired only after the end of the first frame.
		yield return new WaitForEndOfFrame();
		
		for(int i = 0 ; i < toggleButtons.Length; i++)
		{
			
			// In the premium version each toggle shows its stored state and responds to presses;
			// locked scales are disabled.
			if(Globals.IsPremiumVersion())
			{
				
				toggleButtons[i].SetState(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-" + ((Scales.ScaleName)i).ToString()) > 0);
				toggleButtons[i].OnReleaseButton += OnReleaseToggleButton;
			}
			else if(Scales.IsScaleLocked((Scales.ScaleName)i))
			{
				toggleButtons[i].DisableAndShowPayVersionButton();
			}
		}
		
		randomizeNotesButton.SetState(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-RandomizeNotes") > 0);
		randomizeNotesButton.OnReleaseButton += HandleRandomizeNotesButtonOnReleaseButton;
	}

	void HandleRandomizeNotesButtonOnReleaseButton (MyToggleButton sender, bool isToggledOn)
	{
		bool isToggledState = sender.IsInToggledState;
		PreviewLabs.PlayerPrefs.SetInt("ScalesSetting-RandomizeNotes", isToggledState  ? 1 : 0);
	}

	/// <summary>
	/// Any release rewrites every scale's key from the current toggle states. If that leaves all of
	/// them off, the toggle just released is switched back on and saved as 1, so at least one scale
	/// stays enabled.
	/// </summary>
	void OnReleaseToggleButton (MyToggleButton sender, bool isToggledOn)
	{
		bool anyButtonIsToggled = false;
		
		for(int i = 0 ; i < toggleButtons.Length; i++)
		{
			bool isToggledState = toggleButtons[i].IsInToggledState;
			PreviewLabs.PlayerPrefs.SetInt("ScalesSetting-" + ((Scales.ScaleName)i).ToString(), isToggledState ? 1 : 0 );
			if(isToggledState)
			{
				anyButtonIsToggled = true;
			}
		}

		if(!anyButtonIsToggled)
		{
			for(int i = 0 ; i < toggleButtons.Length; i++)
			{
				if(toggleButtons[i] == sender)// force switch it back on if all other toggle buttons are off
				{
					toggleButtons[i].SetState(true);
					PreviewLabs.PlayerPrefs.SetInt("ScalesSetting-" + ((Scales.ScaleName)i).ToString(), 1);
				}
			}
		}
	}

	private void OnDoneButtonPressed()
	{
		PreviewLabs.PlayerPrefs.Flush(); //Force settings to save to harddrive
		Application.LoadLevel("MainScene");
	}
}
