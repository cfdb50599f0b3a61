using UnityEngine;

public class HelpSceneManager : MonoBehaviour {
	
	/// <summary>
	/// The index of the scene that opened help, which help's back key loads again.
	/// </summary>
	public static int prevLoadedScene;
}
