/*
 * Makes a two-state sprite button that flips when the pointer is released over its own collider
 * and reports each flip through OnReleaseButton with the new state. Start looks up the two state
 * sprites by name, and SetState sets the state from code without raising the event. While the
 * sprite shows the full-version frame set by DisableAndShowPayVersionButton, a release opens the
 * purchase panel instead of toggling. SetState ends that mode by restoring a state sprite.
 */
using UnityEngine;

public class
MyToggleButton : MonoBehaviour {
	
	public delegate void OnReleaseButtonHandler(MyToggleButton sender, bool isToggledOn);
	
	public event OnReleaseButtonHandler OnReleaseButton; 
	
	public string toggledStateSpriteName;
	private int toggledStateSpriteId;
	
	public string nonToggledStateSpriteName;
	private int nonToggledStateSpriteId;
	
	private bool isInToggledState;

	public bool IsInToggledState {
		get {
			return isInToggledState;
		}
	}
	
	public string getFullVersionSpriteName = "GetFullVersion-hd";
	private int getFullVersionSpriteId;
	private tk2dSprite sprite;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		toggledStateSpriteId = sprite.GetSpriteIdByName(toggledStateSpriteName);
		nonToggledStateSpriteId = sprite.GetSpriteIdByName(nonToggledStateSpriteName);		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0) ) { 
			
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			Physics.Raycast(ray,out hit);
			
			// Physics.Raycast reports only the nearest collider, so a release over something in
			// front of this button is ignored. A release that hits nothing leaves hit.collider
			// null.
			if (hit.collider != GetComponent<Collider>()) {
				return;
			}
			
			if (getFullVersionSpriteId == sprite.spriteId) {
				BuyAppDialogPanel.Instance.Show();
			} else {
				isInToggledState = !isInToggledState;
				UpdateSprite();
				
				if (OnReleaseButton != null) {
					OnReleaseButton(this, isInToggledState);	
				}
			}
		}
	}
	
	void UpdateSprite() {
		if (isInToggledState) {
			sprite.spriteId = toggledStateSpriteId;
		} else {
			sprite.spriteId = nonToggledStateSpriteId;	
		}
	}
	
	public void SetState(bool toggledState) {
		isInToggledState = toggledState;
		
		UpdateSprite();
	}
	
	public void DisableAndShowPayVersionButton() {
 		sprite.spriteId = sprite.GetSpriteIdByName (getFullVersionSpriteName);	
		
		getFullVersionSpriteId = sprite.spriteId;
	}
}
