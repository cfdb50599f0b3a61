/*
 * Top-level controller of the main scene, which holds four mode groups (notes, intervals, chords,
 * scales) and a bottom button for each. Awake registers the instance, seeds missing note, chord
 * and scale settings, and activates every group; Start then shows the remembered mode. Modes
 * switch by moving groups rather than deactivating them: the chosen group goes to the origin and
 * the rest are parked at (1000, 1000, 1000). The bottom buttons swap to the "Click" sprite for the
 * chosen mode, and NotesInputManager reads CurrentMode to ignore input while its group is parked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainProgramManager : MonoBehaviour {
	
	public Transform _NotesRootGroup;
	public Transform _IntervalsRootGroup;
	public Transform _ChordsRootGroup;
	public Transform _ScalesRootGroup;
	
	public tk2dButton _NotesBtmButton;
	public tk2dButton _IntervalsBtmButton;
	public tk2dButton _ChordsBtmButton;
	public tk2dButton _ScalesBtmButton;
	
	#region Singleton Construct
	private static MainProgramManager _instance;
    /// <summary>
    /// Returns the registered instance, else one found in the scene, else a new GameObject with
    /// this component added, so callers get an instance even when none is placed in the scene.
    /// </summary>
    public static MainProgramManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(MainProgramManager)) as MainProgramManager;
                
                if (_instance == null)
                {
                    var smObj = new GameObject("MainProgramManager");
                    _instance = smObj.AddComponent<MainProgramManager>();
                }
            }

            return _instance;
        }
    }
    #endregion
	
	public ProgramModes CurrentMode{get{return _modeSelected;}}
	/// <summary>
	/// Static, so the chosen mode outlives scene loads. On returning from a settings scene, Start
	/// restores that mode; it defaults to Notes.
	/// </summary>
	private static ProgramModes _modeSelected = ProgramModes.Notes;
	
	// Awake
	void Awake() {
		
		_instance = this;
		
		SwitchOnUnsavedSettings();
		
		// All four groups are activated once here. After that, LoadMode only moves them, so every
		// group's components keep running.
		_NotesRootGroup.gameObject.SetActiveRecursively( true );
		_IntervalsRootGroup.gameObject.SetActiveRecursively( true );
		_ChordsRootGroup.gameObject.SetActiveRecursively( true );
		_ScalesRootGroup.gameObject.SetActiveRecursively( true );
		
	}
	
	// Use this for initialization
	void Start () {
		LoadMode( _modeSelected );
	}
	
	/// <summary>
	/// On the first start no setting is saved, and each quiz needs at least one switched on: every
	/// note, chord and scale setting that was never saved is switched on and saved.
	/// </summary>
	void SwitchOnUnsavedSettings() {
		
		// Each result is ORed in, so a single newly created key is enough to trigger the flush.
		// The first loop's 12 covers the twelve Notes values.
		bool anySwitchedOn = false;
		
		for ( int i = 0; i < 12; i++ )
			anySwitchedOn |= SwitchOnUnsavedSetting( "NoteSetting-" + ((Notes)i).ToString() );
		
		for ( int i = 0; i < (int)Chords.ChordName.TOTAL; i++ )
			anySwitchedOn |= SwitchOnUnsavedSetting( "ChordSetting-" + ((Chords.ChordName)i).ToString() );
		
		for ( int i = 0; i < (int)Scales.ScaleName.TOTAL; i++ )
			anySwitchedOn |= SwitchOnUnsavedSetting( "ScalesSetting-" + ((Scales.ScaleName)i).ToString() );
		
		// The file is written only when something was switched on, not on every load of MainScene.
		if ( anySwitchedOn )
			PreviewLabs.PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// Returns true only when the key was absent and has now been set to 1. An existing key, even
	/// one saved as 0, is left alone, so a setting the user switched off stays off.
	/// </summary>
	bool SwitchOnUnsavedSetting( string key ) {
		
		if ( PreviewLabs.PlayerPrefs.HasKey( key ) )
			return false;
		
		PreviewLabs.PlayerPrefs.SetInt( key, 1 );
		return true;
	}
	
	/// <summary>
	/// Stores the mode first, so CurrentMode already reports it while the groups are moved.
	/// </summary>
	public void LoadMode( ProgramModes mode ) {
		
		_modeSelected = mode;
		
		switch (mode) {
				
			case ProgramModes.Chords:
				
				_ChordsRootGroup.position = new Vector3(0, 0, 0);
				_IntervalsRootGroup.position = new Vector3(1000, 1000, 1000);
				_ScalesRootGroup.position = new Vector3(1000, 1000, 1000);
				_NotesRootGroup.position = new Vector3(1000, 1000, 1000);
				
				_NotesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuNotes-hd" );
				_IntervalsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuIntervals-hd" );
				_ChordsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuChordsClick-hd" );
				_ScalesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuScales-hd" );
				
				break;
				
			case ProgramModes.Intervals:
				
				_IntervalsRootGroup.position = new Vector3(0, 0, 0);
				_ChordsRootGroup.position = new Vector3(1000, 1000, 1000);
				_ScalesRootGroup.position = new Vector3(1000, 1000, 1000);
				_NotesRootGroup.position = new Vector3(1000, 1000, 1000);
				
				_NotesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuNotes-hd" );
				_IntervalsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuIntervalsClick-hd" );
				_ChordsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuChords-hd" );
				_ScalesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuScales-hd" );
				
				break;
				
			case ProgramModes.Scales:
				
				_ScalesRootGroup.position = new Vector3(0, 0, 0);
				_ChordsRootGroup.position = new Vector3(1000, 1000, 1000);
				_IntervalsRootGroup.position = new Vector3(1000, 1000, 1000);
				_NotesRootGroup.position = new Vector3(1000, 1000, 1000);
				
				_NotesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuNotes-hd" );
				_IntervalsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuIntervals-hd" );
				_ChordsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuChords-hd" );
				_ScalesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuScalesClick-hd" );
				
				break;
				
			// Notes, and any mode without its own case, show the notes group.
			default:
				
				_NotesRootGroup.position = new Vector3(0, 0, 0);
				_ScalesRootGroup.position = new Vector3(1000, 1000, 1000);
				_ChordsRootGroup.position = new Vector3(1000, 1000, 1000);
				_IntervalsRootGroup.position = new Vector3(1000, 1000, 1000);
				
				_NotesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuNotesClick-hd" );
				_IntervalsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuIntervals-hd" );
				_ChordsBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuChords-hd" );
				_ScalesBtmButton.GetComponent<tk2dSprite>().SetSprite( "MenuScales-hd" );
				
				break;
		}
		
	}
	

	/// <summary>
	/// Repeats for as long as its coroutine runs: calls CreateAd, then waits 7 seconds of scaled
	/// time.
	/// </summary>
	IEnumerator CreateAdEveryPeriod()
	{
        while (true)
		{
            CreateAd();
            yield return new WaitForSeconds(7f);
		}
	}

    void CreateAd()
    {
    }
	
}
