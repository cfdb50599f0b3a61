using UnityEngine;

/// <summary>
/// Button that shows a pressed sprite only while SetDownState is called every frame; LateUpdate
/// reverts it otherwise.
/// </summary>
public class
MyButton : MonoBehaviour {

	public string buttonDownName;
	private int buttonDownId;
	
	public string buttonNullName;
	private int buttonNullId;
	
	private int buttonUpId;

	public bool IsInNullState {
		get {
			return spriteReference.spriteId == buttonNullId;
		}
	}
	
	private tk2dSprite spriteReference;
	
	private tk2dTextMesh textMeshReference;
	
	private bool setDownThisFrame;
	
	void Start () {
		spriteReference = GetComponent<tk2dSprite>();
		
		// don't crash if button does not have text
		textMeshReference = GetComponentInChildren<tk2dTextMesh>();
	
		// The sprite assigned in the editor is taken as the up state, so this must run before any
		// state change.
		buttonUpId = spriteReference.spriteId;
		buttonDownId = spriteReference.GetSpriteIdByName(buttonDownName);
		buttonNullId = spriteReference.GetSpriteIdByName(buttonNullName);
	}

	public void SetText(string text) {
		if (textMeshReference == null) {
			return;
		}
		
		textMeshReference.text = text;
		textMeshReference.Commit();
	}
	
	public void SetDownState() {
		setDownThisFrame = true;
		spriteReference.spriteId = buttonDownId;
	}
	
	public void SetUpState() {
		spriteReference.spriteId = buttonUpId;
	}
	
	public void SetNullState() {
		spriteReference.spriteId = buttonNullId;		
	}
	
	// Use 'LateUpdate' to make sure we are called after any other components 
	// are called.
	void LateUpdate () {
		// this really feels like the wrong way to do this ...
		if (!setDownThisFrame) {
			// Only a down sprite is reverted, so a null state set by SetNullState persists across
			// frames.
			if (spriteReference.spriteId == buttonDownId) {
				spriteReference.spriteId = buttonUpId;
			}
		}
		// Cleared each frame so the caller must keep calling SetDownState while held.
		setDownThisFrame = false;
	}
}
