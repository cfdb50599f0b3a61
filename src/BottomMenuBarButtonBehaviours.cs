/*
 * Each private handler stops all playing audio before asking the main program manager to switch to
 * its mode, so no sound carries over into the newly loaded mode.
 */
using UnityEngine;

public class BottomMenuBarButtonBehaviours : MonoBehaviour {

	private void LoadNotesScene()
	{
		AudioManager.Instance.StopAll();
		MainProgramManager.Instance.LoadMode(ProgramModes.Notes);
	}
	
	private void LoadIntervalsScene()
	{
		AudioManager.Instance.StopAll();
		MainProgramManager.Instance.LoadMode(ProgramModes.Intervals);
	}
	
	private void LoadScalesScene()
	{
		AudioManager.Instance.StopAll();
		MainProgramManager.Instance.LoadMode(ProgramModes.Scales);
	}
	
	private void LoadChordsScene()
	{
		AudioManager.Instance.StopAll();
		MainProgramManager.Instance.LoadMode(ProgramModes.Chords);
	}
}
