/*
 * Purchase prompt panel that pops in with a scale tween and pops out again. OK opens a store page,
 * picked by platform, and Cancel hides the panel.
 */
using UnityEngine;

public class BuyAppDialogPanel : MonoBehaviour
{
	public tk2dButton okButton, cancelButton;
	private static BuyAppDialogPanel _instance;
	
	public static BuyAppDialogPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (BuyAppDialogPanel)) as BuyAppDialogPanel;
				if (_instance == null)
				{
					// Returns null after logging when the scene has no panel.
					Debug.LogError("No BuyAppDialogPanel found!");
				}
			}
			return _instance;
		}
	}
	
	void Start()
	{
		okButton.ButtonPressedEvent += delegate(tk2dButton button)
		{
			// Android gets one store page and every other platform gets the other.
			if(Application.platform == RuntimePlatform.Android)
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
			else
				Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=000000000&mt=8");
		};
		
		cancelButton.ButtonPressedEvent += delegate(tk2dButton button)
		{
			Hide ();
		};
	}
	
	public void Show()
	{
		// Moves the panel to a fixed spot in front, then grows it from zero scale.
		transform.position = new Vector3 (320, 480, -100);
		
		transform.localScale = Vector3.zero;
		// Stopping running tweens first keeps a Hide still in progress from fighting this one.
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.85f, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	public void Hide()
	{
		// The panel stays in place and is only shrunk to zero scale.
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
	}
}
