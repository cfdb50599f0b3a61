/*
 * Sprite label that shows one of an ordered list of sprites, picked by index.
 */
using UnityEngine;

public class AnswerLabel : MySpriteLabel
{
	public string[] SpriteNamesInSequence;
	private int[] SpriteNamesInSequenceId;
	
	protected override void Start()
	{
		base.Start();
		// Names are resolved to sprite ids once, so ShowLabel only indexes into the array.
		SpriteNamesInSequenceId = new int[SpriteNamesInSequence.Length];
		for (int i = 0; i < SpriteNamesInSequence.Length; i++)
		{
			SpriteNamesInSequenceId[i] = sprite.GetSpriteIdByName(SpriteNamesInSequence[i]);
		}
	}
	
	public void ShowLabel(int i)
	{
		ShowLabel ();
		// If ShowLabel runs before Start, Start resolves the ids first. i must be a valid index
		// into SpriteNamesInSequence.
		if (sprite == null)
			Start ();
		
		sprite.spriteId = SpriteNamesInSequenceId[i];
	}
}
