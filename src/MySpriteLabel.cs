/*
 * Caches the object's tk2dSprite on Start and shows or hides the label by toggling its whole
 * GameObject active.
 */
using UnityEngine;

public class MySpriteLabel : MonoBehaviour {

    protected tk2dSprite sprite;

    protected virtual void Start() {
        sprite = GetComponent<tk2dSprite>();
    }

    public void HideLabel() {
        this.gameObject.active = false;
    }
    
    public void ShowLabel() {
        this.gameObject.active = true;
    }
}
