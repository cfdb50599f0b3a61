/*
 * Reads touch or mouse input each frame while in Chords mode and turns it into button feedback and
 * events. A press is first tested against the play and settings button colliders. Otherwise a
 * press inside the rectangular frame is mapped to one of four answer buttons by its angle from the
 * frame centre. On release, the play button raises OnReleasePlayButton, settings loads
 * ChordsSettingsScene, and an answer button raises OnReleaseAnsOptionButton with the chord
 * AssignChordToButtons gave it.
 */
using System;
using UnityEngine;

public class ChordsInputManager : MonoBehaviour
{
	public MyPlayButton PlayButtonReference;
	public MyButton SettingsButtonReference;
	public MyButton[] chordOptionButtonReferencesInSequence;
	public float buttonFrameBtm = 155;
	public float buttonFrameTop = 742;
	public float buttonFrameLeft = 22;
	public float buttonFrameRight = 616;
	/// <summary>
	/// Computed once in Awake from the frame fields; changing those later does not move it.
	/// </summary>
	private Vector2 centerOfButtons;
	private static ChordsInputManager _instance;
	private Chords.ChordName[] chordAssignedToButtons;
	
	public static ChordsInputManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (ChordsInputManager)) as ChordsInputManager;
				if (_instance == null)
				{
					// Builds a new object named UIManager when the scene has none.
					GameObject go = new GameObject("UIManager");
					_instance = go.AddComponent<ChordsInputManager>();
				}
			}
			return _instance;
		}
	}
	
	public event OnReleaseAnsOptionButtonHandler OnReleaseAnsOptionButton;
	public delegate void OnReleaseAnsOptionButtonHandler(Chords.ChordName chordName);
	
	public event OnReleasePlayButtonHandler OnReleasePlayButton;
	public delegate void OnReleasePlayButtonHandler();
	
	public void AssignChordToButtons (Chords.ChordName[] chords)
	{
		// chords needs at least one entry per button, in button order. NULL entries blank the
		// button text.
		chordAssignedToButtons = chords;
		for(int i=0; i<chordOptionButtonReferencesInSequence.Length;i++)
		{
			if (chords[i] != Chords.ChordName.NULL)
				chordOptionButtonReferencesInSequence[i].SetText (Chords.ConvertToString(chords[i]));
			else
				chordOptionButtonReferencesInSequence [i].SetText(string.Empty);
		}
	}
	
	void Awake()
	{
		_instance = this;
		centerOfButtons = new Vector2 ((buttonFrameLeft+buttonFrameRight)/2, (buttonFrameTop + buttonFrameBtm)/2);
	}
	
	void Update()
	{
		// Input is ignored in every other mode.
		if(MainProgramManager.Instance.CurrentMode != ProgramModes.Chords)
			return;
		
		Vector3 inputPointInWorld = Vector3.zero;
		bool isUp = false;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount == 0)
				return;
		
			// Only the first touch counts; isUp is true only in the frame that touch ends.
			Touch touch = Input.GetTouch(0);
			inputPointInWorld = Camera.main.ScreenToWorldPoint(touch.position);
			
			isUp = Input.GetTouch(0).phase == TouchPhase.Ended;
			
		}
		else
		{
			// Runs while the button is held and in the frame it is released.
			if(!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
				return;

			inputPointInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			isUp = Input.GetMouseButtonUp(0);
		}
		
		// Play wins over settings, which wins over the frame, so any overlap goes to the earlier
		// test.
		if (IsWithinPlayButton(inputPointInWorld))
		{
			if(isUp)
			{
				if(OnReleasePlayButton != null)
					OnReleasePlayButton();
				
				PlayButtonReference.SetButtonDisplay (MyPlayButton.ButtonDisplay.Replay);
			}
			else
				PlayButtonReference.SetDownState ();
		}
		
		else if(IsWithinSettingsButton(inputPointInWorld))
		{
			if(isUp)
				Application.LoadLevel ("ChordsSettingsScene");
			else
				SettingsButtonReference.SetDownState();
		}
		
		else if(IsWithinSquareFrame(inputPointInWorld))
		{
			// The frame centre (319, 448.5) with the default fields; a press at (100, 600) is
			// about 145° from it, giving index 0.
			int index = WhichAnsOptionPressed(inputPointInWorld);
			if(chordOptionButtonReferencesInSequence[index].IsInNullState)
				return;
			
			// The down state is set in the release frame too.
			chordOptionButtonReferencesInSequence[index].SetDownState();
			// No event is raised before AssignChordToButtons has run.
			if(isUp && OnReleaseAnsOptionButton != null && chordAssignedToButtons != null)
				OnReleaseAnsOptionButton(chordAssignedToButtons[index]);
		}
	}
	
	bool IsWithinSquareFrame(Vector2 position)
	{
		return position.y < buttonFrameTop && position.y > buttonFrameBtm &&
			position.x < buttonFrameRight && position.x > buttonFrameLeft;
	}
	
	bool IsWithinSettingsButton(Vector2 position)
	{
		Bounds settingsBounds = SettingsButtonReference.GetComponent<SphereCollider>().bounds;
		// The point takes the button's own z, so the camera depth of the input point does not
		// matter.
		return settingsBounds.Contains(new Vector3(position.x, position.y, SettingsButtonReference.transform.position.z));
	}
	
	bool IsWithinPlayButton (Vector2 position)
	{
		Bounds playButtonBounds = PlayButtonReference.GetComponent<SphereCollider>().bounds;
		return playButtonBounds.Contains(new Vector3(position.x, position.y, PlayButtonReference.transform.position.z));
	}
	
	void OnDrawGizmosSelected()
	{
		// Editor-only outline of the answer frame.
		Gizmos.DrawWireCube(new Vector3((buttonFrameLeft + buttonFrameRight)/2, ( buttonFrameBtm + buttonFrameTop)/2, -110) ,new Vector3(buttonFrameRight-buttonFrameLeft, buttonFrameTop-buttonFrameBtm,0));
	}
	
	int WhichAnsOptionPressed(Vector2 inputPointInWorld)
	{
		float angle = Mathf.Atan2(inputPointInWorld.y - centerOfButtons.y, inputPointInWorld.x - centerOfButtons.x)*Mathf.Rad2Deg;
		
		// Index 0 is 90–180° (top-left), 1 is 0–90° (top-right), 2 is -180 to -90° (bottom-left),
		// and the rest is 3 (bottom-right). Exactly 90° gives 0 and exactly 0° gives 1.
		if(angle >= 90 && angle <= 180)
			return 0;
		
		if(angle >= 0 && angle <= 90)
			return 1;
		
		if(angle >= -180 && angle <= -90)
			return 2;
		
		return 3;
	}
}
