/*
 * Sets text on the object's tk2dTextMesh, committing each change so the new text is displayed.
 */
using UnityEngine;

public class MyTextLabel : MonoBehaviour {

    private tk2dTextMesh textMesh;

    public tk2dTextMesh Tk2dTextMesh {
        get {
            return textMesh;
        }
    }

    protected virtual void Start() {
        textMesh = GetComponent<tk2dTextMesh>();
    }

    public void SetText(string text) {
        // Covers calls made before Start has cached the mesh.
        if (textMesh == null) {
            textMesh = GetComponent<tk2dTextMesh>();
        }

        textMesh.text = text;
        textMesh.Commit();
    }
}
