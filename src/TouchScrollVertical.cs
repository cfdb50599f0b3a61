using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// List that scrolls vertically by drag, keeps drifting after release, and springs back inside its
/// range.
/// </summary>
public class TouchScrollVertical : MonoBehaviour {

	public float maxYOffset = 50;
	/// <summary>
	/// Only the last two pointer positions are kept, so drift speed uses the screen distance over
	/// about one frame.
	/// </summary>
	private static readonly int FRAMES_TO_BUFFER = 2;
	
	//The last position the mouse was located from. Used for touch scrolls
	Queue<Vector3> lastTouches = new Queue<Vector3>();
	
	Vector3 initialTouchPositionWorld;	//The initial mouse-selected position
	Vector3 initialTransformWhenTouched; //The scroll position when the touch began
	Vector3 initialTransformWhenAwake;
	
	bool isBeginPressed = false; //Keeps track of whether the object is currently selected
	float acceleration = 0;
	
	void Awake() {
		// The resting position; scrolling is limited to between this y and maxYOffset above it.
		initialTransformWhenAwake = transform.localPosition;
	}
	
	//Handles Touch Scrolling
	void Update() {
		//First Frame the page is touched, save off initial position
		if (Input.GetMouseButtonDown (0)) {
			
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (GetComponent<Collider>().Raycast(ray,out hit,100000000) 
			    // filter out calls where the touch hits another object (i.e.H Slider, title header, ad button, etc) in between itself and the list view
				&& !Physics.Raycast(ray, hit.distance-.01f)) {
					isBeginPressed = true;
					initialTransformWhenTouched = transform.localPosition;
					initialTouchPositionWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
				
			// Buffered even when the touch missed the list, so a later release still has an entry
			// to Peek.
			lastTouches.Enqueue(Input.mousePosition);
			if (lastTouches.Count > FRAMES_TO_BUFFER) {
				lastTouches.Dequeue();
			}
		}

		//Each frame touch is "held," reposition the text base on the deltas from the initial touch
		else if (Input.GetMouseButton (0) && isBeginPressed) {
				Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) - initialTouchPositionWorld;
				transform.localPosition = initialTransformWhenTouched + new Vector3(0, vector.y, 0);
				lastTouches.Enqueue(Input.mousePosition);
				if (lastTouches.Count > FRAMES_TO_BUFFER) {
					lastTouches.Dequeue();
				}
		}
		
		// if the mouse is released, reset all the buffered values; checked apart from the press, so a
		// press and release in one frame still end the touch
		if (Input.GetMouseButtonUp (0)) {
				// criteria for drifting - distance between this and the oldest buffered touch, only
				// when the touch began on the list
				if (isBeginPressed)
					acceleration = lastTouches.Peek().y - Input.mousePosition.y; 
				
				isBeginPressed = false;
			
				lastTouches.Clear();
		}
		
		// bounce back / fall back based on Target ...
		if (!isBeginPressed) {
			if (transform.localPosition.y - initialTransformWhenAwake.y > maxYOffset) {
					transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, initialTransformWhenAwake.y + maxYOffset, Time.deltaTime * 6), transform.localPosition.z);
			} else if (transform.localPosition.y - initialTransformWhenAwake.y < 0) {
					transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, initialTransformWhenAwake.y, Time.deltaTime * 6), transform.localPosition.z);
			} else {
					// Inside the range the list drifts by the release speed, which decays toward
					// zero below.
					transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - acceleration, transform.localPosition.z);
			} 	
			
			acceleration = Mathf.Lerp (acceleration, 0, Time.deltaTime * 4);
		}
	}
}
