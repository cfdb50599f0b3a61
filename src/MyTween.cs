/*
 * Static coroutine helpers, run with StartCoroutine, that animate the colour of every tk2d sprite
 * and text mesh under a GameObject. Each gathers the components once, recomputes the value from
 * Time.time every frame, and applies it. Each stops after the first frame whose elapsed time
 * exceeds the duration, invoking onComplete if one was given. If the object has neither kind of
 * component, they end at once without calling onComplete.
 */
using UnityEngine;
using System.Collections;

public class MyTween {
	
	/// <summary>
	/// Changes only alpha, from fromAlpha to toAlpha, keeping each component's own RGB.
	/// </summary>
	public static IEnumerator FadeFromToCoroutine( GameObject go, float time, float fromAlpha, float toAlpha, System.Action onComplete ) {
		
		tk2dBaseSprite[] sprites = go.GetComponentsInChildren<tk2dBaseSprite>();
		tk2dTextMesh[] textMeshes = go.GetComponentsInChildren<tk2dTextMesh>();
		
		if ( sprites.Length <= 0 && textMeshes.Length <= 0 ) yield break;
		
		float timeStarted = Time.time;
		
		while(true) {
			
			float timePassed = Time.time - timeStarted;
			// Mathf.Lerp clamps its factor, so the final frames hold exactly toAlpha. A time of 0
			// applies toAlpha at once, not the NaN of 0 / 0.
			float curAlpha;
			if ( time == 0 )
				curAlpha = toAlpha;
			else
				curAlpha = Mathf.Lerp( fromAlpha, toAlpha, timePassed / time );
			
			foreach ( tk2dBaseSprite sprite in sprites ) {
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, curAlpha);
			}
			
			foreach ( tk2dTextMesh tm in textMeshes ) {
				tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, curAlpha);
				tm.color2 = new Color(tm.color2.r, tm.color2.g, tm.color2.b, curAlpha);
				// Commit makes the text mesh apply the changed colours.
				tm.Commit();
			}
			
			// The last frame applies the clamped target before the callback; for example, with
			// time 1.5 a frame at 1.52 s sets exactly toAlpha. With time 0, the first frame's
			// elapsed time is 0, which is not above 0, so the loop ends on the next frame.
			if ( timePassed > time ) {
				
				if ( onComplete != null ) {
					onComplete.Invoke();
				}
				
				yield break;
			}
			
			yield return null;
		}
	}
	

	/// <summary>
	/// Works like FadeFromToCoroutine, but the start alpha is read from the first sprite, or from
	/// the first text mesh when there are no sprites, and used for all components. Example: start
	/// 1, target 0, time 1.5; after 0.5 s the alpha is 1 - 0.5 / 1.5 ≈ 0.67.
	/// </summary>
	public static IEnumerator FadeToCoroutine( GameObject go, float time, float targetAlpha, System.Action onComplete ) {
		
		tk2dBaseSprite[] sprites = go.GetComponentsInChildren<tk2dBaseSprite>();
		tk2dTextMesh[] textMeshes = go.GetComponentsInChildren<tk2dTextMesh>();
		
		if ( sprites.Length <= 0 && textMeshes.Length <= 0 ) yield break;
		
		float initialAlpha;
		if ( sprites.Length > 0 )
			initialAlpha = sprites[0].color.a;
		else
			initialAlpha = textMeshes[0].color.a;
		
		float timeStarted = Time.time;
		
		while(true) {
			
			float timePassed = Time.time - timeStarted;
			
			float newAlpha;
			
			// If time is 0, alpha is instantly applied
			// if we don't check this then there's gonna
			// be an divide by 0 error which will set
			// the alpha to NaN
			if ( time == 0 )
				newAlpha = targetAlpha;
			else
				newAlpha = Mathf.Lerp( initialAlpha, targetAlpha, timePassed / time );
			
			foreach ( tk2dBaseSprite sprite in sprites ) {
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, newAlpha);
			}
			
			foreach ( tk2dTextMesh tm in textMeshes ) {
				tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, newAlpha);
				tm.color2 = new Color(tm.color2.r, tm.color2.g, tm.color2.b, newAlpha);
				tm.Commit();
			}
			
			if ( timePassed > time ) {
				
				if ( onComplete != null ) {
					onComplete.Invoke();
				}
				
				yield break;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Blends the whole colour, alpha included, starting from the first sprite's or first text
	/// mesh's colour. Every component, including both text colours, gets the same colour, so each
	/// one's own RGB is replaced.
	/// </summary>
	public static IEnumerator ColourToCoroutine( GameObject go, float time, Color targetColor, System.Action onComplete ) {
		
		tk2dBaseSprite[] sprites = go.GetComponentsInChildren<tk2dBaseSprite>();
		tk2dTextMesh[] textMeshes = go.GetComponentsInChildren<tk2dTextMesh>();

		if ( sprites.Length <= 0 && textMeshes.Length <= 0 ) yield break;
		
		Color initialColor;
		if ( sprites.Length > 0 ) initialColor = sprites[0].color;
		else initialColor = textMeshes[0].color;
		
		float timeStarted = Time.time;
		
		while(true) {
			
			float timePassed = Time.time - timeStarted;
			
			Color newColor;
			if ( time == 0.0f ) newColor = targetColor;
			else newColor = Color.Lerp( initialColor, targetColor, timePassed / time );
			
			foreach ( tk2dBaseSprite sprite in sprites ) {
				sprite.color = newColor;
			}
			
			foreach ( tk2dTextMesh tm in textMeshes ) {
				tm.color = newColor;
				tm.color2 = newColor;
				tm.Commit();
			}
			
			if ( timePassed > time ) {
				
				if ( onComplete != null ) {
					onComplete.Invoke();
				}
				
				yield break;
			}
			
			yield return null;
		}
	}
	
	
}
