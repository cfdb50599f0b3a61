using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pages that are dragged sideways and snap to the page nearest the camera, with indicator sprites
/// for the current page.
/// </summary>
public class TouchScrollHorizontal : MonoBehaviour {

	public Transform[] pageCenters;
	
	public tk2dSprite[] pageIndicators;
	
	public string pageSelectedSpriteName;
	private int pageSelectedSpriteId;
	
	public string pageNotSelectedSpriteName;
	private int pageNotSelectedSpriteId;
	
	int pageNumWhenJustPressed;
	int curPage;
	
	Vector3 initialTouchPoint;
	Vector3 initialpageParentTransform;
	bool isDragging;
	
	Queue<Vector3> prevFramePositions = new Queue<Vector3>();
	
	// Use this for initialization
	void Start () {
		// pageIndicators must have at least one entry; its sprite collection supplies both ids.
		pageSelectedSpriteId = pageIndicators[0].GetSpriteIdByName(pageSelectedSpriteName);
		pageNotSelectedSpriteId = pageIndicators[0].GetSpriteIdByName(pageNotSelectedSpriteName);		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
				RaycastHit hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if (GetComponent<Collider>().Raycast(ray,out hit,10000)) {
					initialTouchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					initialpageParentTransform = transform.position;
					
					isDragging = true;
					
					// Remembered so a flick only changes page when the drag itself did not.
					pageNumWhenJustPressed = curPage;
				}
		}

		if (isDragging) {
			if (Input.GetMouseButton (0)) {
					Vector3 newpos  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					Vector3 rel = newpos - initialTouchPoint;

					// NOTE  - HACK! This implicitly assumes the pages are all lined up horizontally.
					transform.position = initialpageParentTransform + (rel.x * Vector3.right);
				
					// Which page is closest to center of view? 
					int newPage = 0;
             		// The nearest page centre to the camera becomes the current page while
             		// dragging.
             		float sqrMag = (pageCenters[0].position - Camera.main.transform.position).sqrMagnitude;
					for (int i = 1; i < pageCenters.Length; i ++) {
						float sqrVal = (pageCenters[i].position - Camera.main.transform.position).sqrMagnitude;
						if (sqrVal < sqrMag) {
							sqrMag = sqrVal;
							newPage = i;
						}
					}
					curPage = newPage;
				
					// save off a few frames of position data so when the user "releases" we know where they came from X frames ago (filtered out, so when the user is drifting the last stop doesn't count)
					if (prevFramePositions.Count > 6) {
						// Keeps at most seven positions, so Peek gives the position about seven
						// frames back.
						prevFramePositions.Dequeue();
					}
					
					prevFramePositions.Enqueue(transform.position);
			} else if (Input.GetMouseButtonUp (0)) {
					isDragging = false;
				
					// A flick moves one page if the page did not change during the drag and the
					// list moved more than 100 units in the buffered frames; moving right goes to
					// the previous page.
					if (pageNumWhenJustPressed == curPage) {
						// check to see if the user is "drifting" - if so, then move on to an adjacent page
						if (transform.position.x - prevFramePositions.Peek().x > 100 && curPage > 0) {
							curPage -= 1;		
						} else if (transform.position.x - prevFramePositions.Peek().x < -100 && curPage < pageCenters.Length-1) {
							curPage += 1;		
						}		
					}
				
					// Emptied on release; if no drag frame ran first, Peek above would throw on
					// the empty queue.
					prevFramePositions .Clear();
			}
		} else {
			// Smooth damping towards our target page.
			// NOTE - relies on implicit assumption of horizontal orientation of pages...
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, 320-(curPage*660), Time.deltaTime * 6), transform.position.y, transform.position.z);
		}	
		
		// update page indicators
		
		for (int i = 0; i < pageIndicators.Length; i++) {
			if (curPage == i) {
				pageIndicators[i].spriteId = pageSelectedSpriteId;
			} else {
				pageIndicators[i].spriteId = pageNotSelectedSpriteId;
			}
		}
	}
}
