/*
 * Reads touch or mouse input each frame while the main program is in Notes mode and turns it into
 * button presses. Hits are tested in order: play button, settings button, then the note frame,
 * where the note is chosen from the point's angle around the frame's centre. Releases are reported
 * through OnReleasePlayButton and OnReleaseNoteButton, while the settings button loads the notes
 * settings scene itself. Notes switched off in the saved settings are put into a null state and
 * ignore input.
 */
using UnityEngine;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class NotesInputManager : MonoBehaviour
{
	
    public MyPlayButton PlayButtonReference;
	public MyButton SettingsButtonReference;
    /// <summary>
    /// Indexed by Notes value: WhichNotePressed's result is cast to int to pick the button, and
    /// Start builds each button's key from its index.
    /// </summary>
    public MyButton[] noteButtonReferencesInSequence;
	
	
	/// <summary>
	/// World-space edges of the area holding the note buttons, used for the hit test, the centre
	/// point and the gizmo.
	/// </summary>
	public float buttonFrameBtm = 155;
	public float buttonFrameTop = 742;
	public float buttonFrameLeft = 22;
	public float buttonFrameRight = 616;
    private Vector2 centerOfButtons;
	
	#region PlayButton Event
	public delegate void OnReleasePlayButtonHandler();
	public event OnReleasePlayButtonHandler OnReleasePlayButton;
	#endregion
	
	#region NoteButton Event
	public delegate void OnReleaseNoteButtonHandler( Notes note );
	public event OnReleaseNoteButtonHandler OnReleaseNoteButton;
	#endregion
	
	#region Singleton Construct
	private static NotesInputManager _instance;
    public static NotesInputManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(NotesInputManager)) as NotesInputManager;
                
                if (_instance == null)
                {
                    var smObj = new GameObject("UIManager");
                    _instance = smObj.AddComponent<NotesInputManager>();
                }
            }

            return _instance;
        }
    }
    #endregion
	
	void Awake() {
		
		_instance = this;
		
		// With the defaults, the centre is ((22 + 616) / 2, (742 + 155) / 2) = (319, 448.5). It is
		// computed once, so changing the frame fields later doesn't move it.
		centerOfButtons = new Vector2((buttonFrameLeft+buttonFrameRight)/2, (buttonFrameTop+buttonFrameBtm)/2);
		
	}

    IEnumerator Start()
    {
        // The idea here is that in every state
        // at least 1 note button is active.
        // i.e. The settings scene ensures that
        // at least 1 note is toggled on each time
        // the user goes back to the main scene.

        yield return new WaitForEndOfFrame();

        for (int i = 0; i < noteButtonReferencesInSequence.Length; i++)
        {
            if (PlayerPrefs.GetInt("NoteSetting-" + ((Notes)i).ToString()) == 0)
                noteButtonReferencesInSequence[i].SetNullState();
        }
    }

    // Examine input
    public void Update()
	{
		// All mode groups stay active and are only moved off-screen, so input is skipped here
		// unless Notes is the current mode.
		if ( MainProgramManager.Instance.CurrentMode != ProgramModes.Notes ) return;
		
		Vector3 inputPoint = new Vector3();
		bool isTouchUp = false;
		
		// Platform specific input code
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// If there are no touches, there is nothing to examine
			if(Input.touchCount == 0) return;
			
			// store the first touch detected.
			Touch myTouch = Input.GetTouch(0);
			
			// Only the first touch counts, and it counts as released on the frame its phase is
			// TouchPhase.Ended.
			inputPoint = Camera.main.ScreenToWorldPoint(myTouch.position);
			isTouchUp = (Input.GetTouch(0).phase == TouchPhase.Ended);
		}
		else
		{
			// Nothing happens unless the mouse button is held or was released this frame.
			if ( !Input.GetMouseButton( 0 ) && !Input.GetMouseButtonUp( 0 ) ) return;
			
			inputPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			isTouchUp = Input.GetMouseButtonUp( 0 );
		}
		
		if(IsWithinPlayButton(inputPoint))
		{	
            if (isTouchUp)
            {
				if (OnReleasePlayButton != null) OnReleasePlayButton.Invoke();
				
                // After a release the play button shows Replay; the OnReleasePlayButton listeners
                // run before that.
                PlayButtonReference.SetButtonDisplay(MyPlayButton.ButtonDisplay.Replay);
            }
			else
			{
            	PlayButtonReference.SetDownState();
			}
            return;
		}
		else if (IsWithinSettingsButton(inputPoint))
		{
			if (isTouchUp)
            {
                Application.LoadLevel("NotesSettingsScene");
            }
			else
			{
				SettingsButtonReference.SetDownState();
			}
			return;
		}
        else if (IsWithinNotesFrame(inputPoint))
        {

            Notes NoteUnderInput = WhichNotePressed( inputPoint );
			
            // A switched-off note ignores input and shows no down state.
            if(noteButtonReferencesInSequence[(int)NoteUnderInput].IsInNullState) return;
			
            // The down state is set on every held frame, but the event fires only on the release
            // frame.
            noteButtonReferencesInSequence[ (int)NoteUnderInput ].SetDownState();
            
			if (isTouchUp)
            {
                if (OnReleaseNoteButton != null) OnReleaseNoteButton.Invoke( NoteUnderInput );
            }

        }
	}
	
	private bool IsWithinNotesFrame( Vector2 position ) {
		
		return 	position.y < buttonFrameTop
		&& 		position.y > buttonFrameBtm
		&& 		position.x < buttonFrameRight
		&&		position.x > buttonFrameLeft;
	}
	
	private bool IsWithinSettingsButton( Vector2 position ) {
		
		// A SphereCollider's bounds are the axis-aligned box around the sphere. The z value is
		// replaced by the button's own z, so only x and y decide the hit.
		Bounds bounds = SettingsButtonReference.GetComponent<SphereCollider>().bounds;
		
		return bounds.Contains(new Vector3(position.x, position.y, SettingsButtonReference.transform.position.z));
	}
	
	private bool IsWithinPlayButton( Vector2 position ) {
		
		Bounds bounds = PlayButtonReference.GetComponent<SphereCollider>().bounds;
		
		return bounds.Contains(new Vector3(position.x, position.y, PlayButtonReference.transform.position.z));
	}
	
	void OnDrawGizmosSelected() {
		
		// Draw the frame in which the note buttons lie
        Gizmos.DrawWireCube( new Vector3( (buttonFrameLeft + buttonFrameRight)/2, (buttonFrameBtm + buttonFrameTop)/2, -110.0f),
			new Vector3( buttonFrameRight-buttonFrameLeft, buttonFrameTop - buttonFrameBtm, 0.0f )
		);
	}
	
	
	/// <summary>
	/// Converts the point's direction from the centre to degrees, from -180 to 180, with 0 pointing
	/// right and positive angles counterclockwise. It maps 30-degree sectors to notes. The checks
	/// run in order, so a shared boundary such as exactly 15 goes to the earlier test (A), and
	/// anything beyond ±165 falls through to Ds. Example: (319, 600) is straight above the centre,
	/// at 90 degrees, so it gives C.
	/// </summary>
	Notes WhichNotePressed( Vector2 inputPointInWorld )
	{	
		double angle = Mathf.Atan2( inputPointInWorld.y-centerOfButtons.y, inputPointInWorld.x-centerOfButtons.x ) * (180/Mathf.PI);
		
		if ( angle >= -15.0f && angle <= 15.0f ) return Notes.A;
		if ( angle >= 15.0f && angle <= 45.0f ) return Notes.D;
		if ( angle >= 45.0f && angle <= 75.0f ) return Notes.G;
		if ( angle >= 75.0f && angle <= 105.0f ) return Notes.C;
		if ( angle >= 105.0f && angle <= 135.0f ) return Notes.F;
		if ( angle >= 135.0f && angle <= 165.0f ) return Notes.As;
		if ( angle >= -45.0f && angle <= -15.0f ) return Notes.E;
		if ( angle >= -75.0f && angle <= -45.0f ) return Notes.B;
		if ( angle >= -105.0f && angle <= -75.0f ) return Notes.Fs;
		if ( angle >= -135.0f && angle <= -105.0f ) return Notes.Cs;
		if ( angle >= -165.0f && angle <= -135.0f ) return Notes.Gs;
		
		return Notes.Ds;
	}
	
}
