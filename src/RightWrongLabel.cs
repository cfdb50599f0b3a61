/*
 * Swaps a label's sprite between a right and a wrong image, with both sprite names resolved to ids
 * once in Start.
 */
using UnityEngine;

public class RightWrongLabel : MySpriteLabel {
   
	public string RightSpriteName;
	private int RightSpriteNameId;
	
	public string WrongSpriteName;
	private int WrongSpriteNameId;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		RightSpriteNameId = sprite.GetSpriteIdByName(RightSpriteName);
		
		WrongSpriteNameId = sprite.GetSpriteIdByName(WrongSpriteName);
	}
	
	public void ShowWrongLabel()
	{
		ShowLabel();
		// Runs Start when sprite is still null, so base setup and both id lookups happen before
		// the id is assigned.
		if(sprite == null)
		{
			Start();
		}
		sprite.spriteId = WrongSpriteNameId;
	}
	
	public void ShowRightLabel()
	{
		ShowLabel();
		if(sprite == null)
		{
			Start();
		}
		sprite.spriteId = RightSpriteNameId;
	}
	
}
