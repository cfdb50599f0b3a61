using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

	private int screenshotCount;
	
	// Use this for initialization
	void Start () {

		// Kept across scene loads so F9 works in every scene.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("f9"))
		{
			string savestring;
			// Skips names that already exist, so earlier screenshots are never overwritten.
			do
			{
				screenshotCount++;
				savestring = "screenshot" + screenshotCount + ".png" ;
			}while(System.IO.File.Exists(savestring) );
			Application.CaptureScreenshot(savestring);      
		}
	}
}
