// Stand-in for the 2D Toolkit plug-in's sprites, text meshes and buttons. There is no renderer: a
// sprite is an id into a list of names, and a text mesh holds its text. The button does its real
// work: a release over its collider raises its event and sends its message. Not the plug-in's code:
// written from what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The names of a sprite collection's sprites; a sprite's id is its index here.</summary>
public class tk2dSpriteCollectionData
{
	public List<string> spriteNames = new List<string>();
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;

	/// <summary>An unknown name gives id 0.</summary>
	public int GetSpriteIdByName(string name)
	{
		int id = Collection.spriteNames.IndexOf(name);
		return id < 0 ? 0 : id;
	}

	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }

	public string CurrentSpriteName { get { return Collection.spriteNames[spriteId]; } }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white, color2 = Color.white;

	/// <summary>There is no mesh to rebuild: the text is shown as it is.</summary>
	public void Commit() { }
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public GameObject targetObject;
	public string messageName = "";

	void Update()
	{
		if (!Input.GetMouseButtonUp(0))
			return;
		RaycastHit hit;
		if (!GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100000000))
			return;
		if (ButtonPressedEvent != null)
			ButtonPressedEvent(this);
		if (targetObject != null && messageName != "")
			targetObject.SendMessage(messageName);
	}
}
