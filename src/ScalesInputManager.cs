/*
 * Polls the first touch or the mouse each frame while the program is in Scales mode and converts
 * it to a world point. It hit-tests the point against the play button, then the settings button,
 * then a rectangular frame that is split into four answer quadrants by angle around the frame's
 * centre. On release it raises events that the program manager subscribes to, and the manager
 * fills the answer buttons through AssignScaleToButtons.
 */
using UnityEngine;

public class ScalesInputManager : MonoBehaviour {

	public delegate void OnReleaseAnsOptionButtonHandler(Scales.ScaleName scaleName);
	public event OnReleaseAnsOptionButtonHandler OnReleaseAnsOptionButton;

	public delegate void OnReleasePlayButtonHandler();
	public event OnReleasePlayButtonHandler OnReleasePlayButton;
	public MyPlayButton PlayButtonReference;
	public MyButton SettingsButtonReference;
	/// <summary>
	/// The array order must match the quadrant indices: 0 upper-left, 1 upper-right, 2 lower-left,
	/// 3 lower-right.
	/// </summary>
	public MyButton[] scaleOptionButtonReferencesInSequence;

	/// <summary>
	/// The frame edges are in world units and are compared with ScreenToWorldPoint results.
	/// </summary>
	public float buttonFrameBtm = 155f;
	public float buttonFrameTop = 742f;
	public float buttonFrameLeft = 22f;
	public float buttonFrameRight = 616f;

	private Vector2 centerOfButtons;

	/// <summary>
	/// Parallel to the button array; a release on button i reports the entry at i.
	/// </summary>
	private Scales.ScaleName[] scaleAssignedToButtons;

	private static ScalesInputManager _instance;
	
	public static ScalesInputManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(ScalesInputManager)) as ScalesInputManager;
				if (_instance == null)
				{
					var go = new GameObject("UIManager");
					_instance = go.AddComponent<ScalesInputManager>();
				}
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// scales needs at least as many entries as there are buttons. The array is stored by
	/// reference, and NULL entries get blank text.
	/// </summary>
	public void AssignScaleToButtons(Scales.ScaleName[] scales)
	{
		scaleAssignedToButtons = scales;
		for(int i = 0; i < scaleOptionButtonReferencesInSequence.Length; i++)
		{
			if(scales[i] != Scales.ScaleName.NULL)
			{
				scaleOptionButtonReferencesInSequence[i].SetText(Scales.ConvertToString(scales[i]));
			}
			else
			{
				scaleOptionButtonReferencesInSequence[i].SetText( string.Empty ); 
			}
		}
	}
	void Awake () {
		_instance = this;
		// The centre is computed once from the frame edges and used for angle tests.
		centerOfButtons = new Vector2((buttonFrameLeft + buttonFrameRight)/2f,  (buttonFrameTop + buttonFrameBtm)/2f);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(MainProgramManager.Instance.CurrentMode != ProgramModes.Scales)
		{
			return;
		}

		Vector3 inputPoint3D = Vector3.zero;
		bool isInputButtonUp = false;
		
		// On mobile only the first touch counts. On desktop, input is processed while the left
		// button is held and on the frame it is released.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount == 0)
			{
				return;
			}
			Touch touch = Input.GetTouch(0);
			inputPoint3D = Camera.main.ScreenToWorldPoint(touch.position);
			isInputButtonUp = Input.GetTouch(0).phase == TouchPhase.Ended;
		}
		else
		{
			if(! Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
			{
				return ;
			}
			
			inputPoint3D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			isInputButtonUp = Input.GetMouseButtonUp(0);
		}

			
		// The checks run in order and the first match wins, so the two buttons take priority over
		// any part of the frame they overlap.
		if(IsWithinPlayButton(inputPoint3D))
		{
			if(isInputButtonUp)
			{
				if(OnReleasePlayButton != null)
					OnReleasePlayButton();
				// After a release the play button switches to its Replay look.
				PlayButtonReference.SetButtonDisplay(MyPlayButton.ButtonDisplay.Replay);
			}
			else
			{
				PlayButtonReference.SetDownState();
			}
		}
		else if(IsWithinSettingsButton(inputPoint3D))
		{
			if(isInputButtonUp)
			{
				Application.LoadLevel("ScalesSettingsScene");
			}
			else
			{
				SettingsButtonReference.SetDownState();
			}
		}
		else if(IsWithinSquareFrame(inputPoint3D))
		{
			int ansOptionPressed = WhichAnsOptionPressed(inputPoint3D);
			
			// Presses on a NULL-state option get neither a highlight nor an event.
			if(scaleOptionButtonReferencesInSequence[ansOptionPressed].IsInNullState)//dont hightlight for Null Option button
			{
				return;
			}
			scaleOptionButtonReferencesInSequence[ansOptionPressed].SetDownState();
			
			// The answer event fires only on release and only after scales have been assigned.
			if(isInputButtonUp && OnReleaseAnsOptionButton != null && scaleAssignedToButtons != null)
			{
				OnReleaseAnsOptionButton(scaleAssignedToButtons[ansOptionPressed]); 
			}
		}

	}
	
	private bool IsWithinSquareFrame(Vector2 position)
	{
		// Comparisons are strict, so points exactly on an edge fall outside the frame.
		return position.y < buttonFrameTop && position.y > buttonFrameBtm && position.x < buttonFrameRight && position.x > buttonFrameLeft;
	}
	
	private bool IsWithinSettingsButton(Vector2 position)
	{	
		// Uses the sphere collider's axis-aligned bounding box, so its corners outside the sphere
		// still count as hits. The point's z is set to the button's z so depth never causes a
		// miss.
		Bounds bounds = SettingsButtonReference.GetComponent<SphereCollider>().bounds;
		
		return bounds.Contains(new Vector3(position.x, position.y, SettingsButtonReference.transform.position.z));
	}
	
	private bool IsWithinPlayButton(Vector2 position)
	{
		Bounds bounds = PlayButtonReference.GetComponent<SphereCollider>().bounds;
		return bounds.Contains(new Vector3(position.x, position.y, PlayButtonReference.transform.position.z));
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireCube(new Vector3((buttonFrameLeft + buttonFrameRight)/2f, 
										(buttonFrameBtm + buttonFrameTop)/2f, 
										-110f),
							new Vector3(buttonFrameRight - buttonFrameLeft,
										buttonFrameTop - buttonFrameBtm,
										0)
							);
	}
	
	private int WhichAnsOptionPressed(Vector2 inputPointInWorld)
	{
		// Atan2 yields −180 to 180 degrees; a point up and right of the centre, such as dx 10 and
		// dy 10, gives 45 and maps to 1. Exactly 90 matches the first branch and returns 0.
		float angleFromCenter = Mathf.Atan2(inputPointInWorld.y - centerOfButtons.y,
							  				inputPointInWorld.x - centerOfButtons.x) * Mathf.Rad2Deg;
		if(angleFromCenter >= 90 && angleFromCenter <= 180)
		{
			return 0;
		}
		else if(angleFromCenter >= 0 && angleFromCenter <= 90)
		{
			return 1;
		}
		else if(angleFromCenter >= -180 && angleFromCenter <= -90)
		{
			return 2;
		}
		else
			return 3;
	}
	

}
