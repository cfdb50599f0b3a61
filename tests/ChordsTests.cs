/*
 * Drives the chords quiz and its settings scene through the Game helper from a fresh start. One
 * test plays a question, answers it, scores it and makes the settings round trip; the other counts
 * the locked chords and opens the buy dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChordsTests
{
	[Fact]
	public void ChordsQuizOffersTheFreeChordsSoundsThemTogetherAndScores()
	{
		Game.Start();
		Game.Run(Game.Click("MenuChords"));
		string output = Game.Run("click 319 448", "show");
		// One question sounds four clips together, and waiting a further second adds none.
		Assert.Equal(4, Game.Played(output).Length);
		foreach (string name in new[] { "\"Maj\"", "\"Min\"", "\"Dom 7\"" })
			Assert.Contains(name, output);
		Assert.Contains("ChordsOption3Text (470, 300) \"\"", output);
		Assert.Empty(Game.Played(Game.Run("wait 1")));

		output = Game.AnswerFirstOption("Chords", output);
		Assert.Equal(4, Game.Played(output).Length);
		Assert.Matches("ChordsAnswer \\(440, 800\\) \"(Maj|Min|Dom 7)\"", output);

		Assert.Contains("load ChordsSettingsScene", Game.Run(Game.Click("ChordsSettings")));
		Assert.Contains("MenuChordsClick-hd", Game.Run("key Escape", "show"));
	}

	[Fact]
	public void ChordsSettingsLockThePremiumChordsBehindTheBuyDialog()
	{
		Game.Start();
		Game.Run("load ChordsSettingsScene");
		// Locked chords are recognised by the sprite name they show, and the count must be exactly
		// 37.
		Assert.Equal(37, Engine.Objects.Count(go => go.GetComponent<tk2dSprite>()?.CurrentSpriteName == "GetFullVersion-hd"));
		Game.Run(Game.Click("Chord-MAJOR6"), "wait 0.9");
		Assert.Equal(Vector3.one, GameObject.Find("BuyAppDialog").transform.localScale);
	}
}
