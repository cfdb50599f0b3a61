/*
 * Adds 300 to the orthographic size per unit of height/width ratio above 1.5.
 */
using UnityEngine;

public class CameraSizer : MonoBehaviour
{
	void Awake()
	{
		GetComponent<Camera>().orthographicSize += ((float)Screen.height/Screen.width - 1.5f) *300;
	}
}
