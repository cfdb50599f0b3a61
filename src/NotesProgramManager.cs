/*
 * Runs the note-recognition quiz: a hidden note is drawn from the notes switched on in settings
 * and played, and the player answers by pressing a note button. The state alternates between
 * Questioning and Answer_Revealed, driven by the play and note events from NotesInputManager. A
 * right answer raises the score; a wrong one resets it to 0.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class NotesProgramManager : AProgramManager
{
	#region Singleton Construct
	private static NotesProgramManager _instance;
    public static NotesProgramManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(NotesProgramManager)) as NotesProgramManager;
                
                if (_instance == null)
                {
					Debug.LogError("No NotesProgramManager found!");
                }
            }

            return _instance;
        }
    }
    #endregion
	
	protected Notes currentHiddenNote;
	protected int currentHiddenOctave;
	/// <summary>
	/// Indexed by Notes value and filled once in Start, so settings changes take effect only when
	/// the scene loads again.
	/// </summary>
	private bool[] notesActivated;
	private int numberActivated = 0;
	
	
	void Awake() {
		_instance = this;
	}
	
	protected override void Start()
	{
       base.Start();
	
		UpdateBestScoreLabel("notesBestScore");
		
		programState = ProgramState.Answer_Revealed;
		
		NotesInputManager.Instance.OnReleaseNoteButton += OnNoteBtnPressed;
		NotesInputManager.Instance.OnReleasePlayButton += OnPlayBtnPressed;
		
		notesActivated = new bool[12];
		
		for ( int i = 0; i < 12; i++ ) {
			
			notesActivated[i] = ( PlayerPrefs.GetInt( "NoteSetting-" + ((Notes)i).ToString() ) > 0 );
			if (notesActivated[i]) numberActivated++;
			
		}
	}
	
	
	void OnNoteBtnPressed( Notes note ) {
		
        // Every press plays the pressed note in the hidden note's octave, whether or not a
        // question is open.
        AudioManager.Instance.PlayNote( currentHiddenOctave, (int)note );
		
		if (programState == ProgramState.Questioning) {
			
			if (note == currentHiddenNote) {
				
				RightWrongLabelReference.ShowRightLabel();
				score++;
				UpdateScoreLabel();
				UpdateBestScoreLabel("notesBestScore");
				
			} else {
				
				score = 0;
				UpdateScoreLabel();
				RightWrongLabelReference.ShowWrongLabel();
			}
		
			AnswerLabelReference.ShowLabel( (int)currentHiddenNote );
			
			programState = ProgramState.Answer_Revealed;
			NotesInputManager.Instance.PlayButtonReference.SetButtonDisplay(MyPlayButton.ButtonDisplay.Play);
		}
	}
	
	void OnPlayBtnPressed() {
		
        // A new note is drawn only after an answer has been revealed; while Questioning, the play
        // button just replays the hidden note.
        if (programState == ProgramState.Answer_Revealed)
        {
            NewRandomNote();
            RightWrongLabelReference.HideLabel();
            AnswerLabelReference.HideLabel();
            programState = ProgramState.Questioning;
        }
        AudioManager.Instance.PlayNote(currentHiddenOctave, (int)currentHiddenNote);
	}
	
	protected void NewRandomNote() {
		
		// Random.Range with ints excludes the max, so the octave is 0, 1 or 2.
		currentHiddenOctave = Random.Range(0, 3);
		
		// Picks the k-th activated note, with k from 0 to numberActivated - 1. Example: with notes
		// 2, 5 and 9 on and k = 1, the first loop passes note 2 and stops at index 3, then the
		// second loop advances to 5.
		int randomActivatedNumber = Random.Range( 0, numberActivated );
		int loopNote = 0;
		
		while ( randomActivatedNumber > 0 ) {
			if ( notesActivated[loopNote] ) randomActivatedNumber--;
			loopNote++;
		}
		
		while( notesActivated[loopNote] == false ) {
			loopNote++;
		}
		
		currentHiddenNote = (Notes)loopNote;
	}
	
}
