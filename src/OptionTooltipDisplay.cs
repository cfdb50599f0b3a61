/*
 * Shows the tooltip only once per run of the app: the static flag survives scene loads, so later
 * instances deactivate at once. It fades out 2 seconds after start, or sooner on any key.
 */
using UnityEngine;
using System.Collections;

public class OptionTooltipDisplay : MonoBehaviour {

    static bool hasShownBefore = false;

    bool isFading = false;

    void Awake()
    {
        if (hasShownBefore)
        {
            this.gameObject.active = false;
        }
        hasShownBefore = true;
    }

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(2.0f);
		
		// isFading stops the timed fade and the key fade from both starting.
		if (!isFading)
		{
			isFading = true;
			StartCoroutine( MyTween.FadeToCoroutine( this.gameObject, 1.5f, 0.0f, null ));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown && !isFading)
		{
			isFading = true;
			StartCoroutine( MyTween.FadeToCoroutine( this.gameObject, 1.0f, 0.0f, null ));
		}
	}
}
