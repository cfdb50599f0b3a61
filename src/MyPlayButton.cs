/*
 * Makes a sprite button with a play look and a replay look, each with an up frame and a down
 * frame. Start takes the play up frame from the sprite's current id and looks up the other three
 * by name. SetDownState shows the down frame for the current look and flags the frame. LateUpdate
 * restores the up frame on any frame without that call, so callers must call SetDownState every
 * frame the button is held. SetButtonDisplay switches the look and shows its up frame at once.
 */
using UnityEngine;

public class
MyPlayButton : MonoBehaviour {
	
	public enum ButtonDisplay {
		Play,
		Replay
	}
	
	private int playButtonUpId;
	public string playButtonDownName;
	private int playButtonDownId;
	
	public string replayButtonUpName;
	private int replayButtonUpId;
	
	public string replayButtonDownName;
	private int replayButtonDownId;
	
	private ButtonDisplay buttonDisplay;
	
	private tk2dSprite spriteReference;
	
	private bool setDownThisFrame;
	
	void Start () {
		spriteReference = GetComponent<tk2dSprite>();
	
		playButtonUpId = spriteReference.spriteId;
		playButtonDownId = spriteReference.GetSpriteIdByName(playButtonDownName);
		replayButtonUpId = spriteReference.GetSpriteIdByName(replayButtonUpName);
		replayButtonDownId = spriteReference.GetSpriteIdByName(replayButtonDownName);
	}
	
	public void SetDownState() {
		setDownThisFrame = true;
		if (buttonDisplay == ButtonDisplay.Play) {
			spriteReference.spriteId = playButtonDownId;
		} else if (buttonDisplay == ButtonDisplay.Replay) {
			spriteReference.spriteId = replayButtonDownId;			
		}
	}
	
	public void SetUpState() {
		if (buttonDisplay == ButtonDisplay.Play) {
			spriteReference.spriteId = playButtonUpId;
		} else if (buttonDisplay == ButtonDisplay.Replay) {
			spriteReference.spriteId = replayButtonUpId;
		}		
	}
	
	public void SetButtonDisplay(ButtonDisplay display) {
		buttonDisplay = display;
		SetUpState();
	}
	
	// Use 'LateUpdate' to make sure we are called after any other components 
	// are called.
	void LateUpdate () {
		// this really feels like the wrong way to do this ...
		if (!setDownThisFrame) {
			// Only a down frame is reset, so an up frame set through SetUpState or
			// SetButtonDisplay is left as it is.
			if (spriteReference.spriteId == playButtonDownId || spriteReference.spriteId == replayButtonDownId) {
				if (buttonDisplay == ButtonDisplay.Play) {
					spriteReference.spriteId = playButtonUpId;
				} 
				
				if (buttonDisplay == ButtonDisplay.Replay) {
					spriteReference.spriteId = replayButtonUpId;
				} 
			}
		}
		setDownThisFrame = false;
	}
}
