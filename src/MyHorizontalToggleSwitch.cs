/*
 * Makes a horizontal switch that the pointer drags along a track of length width centred on the
 * object's starting position, snapping to whichever end is nearer on release. Awake records that
 * centre and moves the knob to the end named by direction. Update starts the drag coroutine when a
 * press hits this collider, and buttonDown stops a second coroutine starting while one runs.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (Collider))]
public class
MyHorizontalToggleSwitch : MonoBehaviour {
	public enum Direction {
		LEFT,
		RIGHT
	} 
	
	public Direction direction;
	public float width;
	
	Vector3 initialPosition;
	
	bool buttonDown;
	
	void Awake () {
		initialPosition = transform.position;
		
		transform.position = new Vector3(direction == Direction.RIGHT ? initialPosition.x + width/2 : initialPosition.x-width/2, initialPosition.y, initialPosition.z);
	}
	
	void Update () {
		if (!buttonDown && Input.GetMouseButtonDown(0)) {			
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (GetComponent<Collider>().Raycast(ray,out hit,100000000)) {
				StartCoroutine(coHandleButtonPress());
			}
		}
	}
	
	IEnumerator coHandleButtonPress() {
		buttonDown = true;
		
		while (Input.GetMouseButton(0)) {
			Vector3 vector  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Clamps to centre ± width/2; with centre x 0 and width 10, a pointer at x 7 puts the
			// knob at 5.
			transform.position = new Vector3(Mathf.Clamp(vector.x,initialPosition.x-width/2,initialPosition.x+width/2), initialPosition.y,initialPosition.z);		
			
			if (transform.position.x - initialPosition.x > 0) {
				direction = Direction.RIGHT;
			} else {
				direction = Direction.LEFT;				
			}	
			yield return null;
		}

		// A release exactly at the centre snaps left, matching the LEFT chosen above for a zero
		// offset.
		transform.position = new Vector3((transform.position.x - initialPosition.x > 0 ? initialPosition.x+width/2 : initialPosition.x-width/2), initialPosition.y, initialPosition.z);
		buttonDown = false;
	}
	
	void OnDrawGizmosSelected() {
		Gizmos.DrawLine(new Vector3(transform.position.x + width/2,transform.position.y,transform.position.z),new Vector3(transform.position.x - width/2,transform.position.y,transform.position.z));
	} 
}
