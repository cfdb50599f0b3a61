/*
 * Drives the running game through text commands from Game.Run and checks three things: which
 * sprites "show" reports, which values land in the prefs, and which scene is loaded. The settings
 * scenes are covered first, then back-key navigation, scroll-list motion and the toggle switch.
 * Each test begins with Game.Start.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class SettingsTests
{
	/// <summary>
	/// Regex.Escape makes the parentheses and dots in a part match literally.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void NotesSettingsSaveEachToggleKeepOneOnAndGreyTheNotesSwitchedOff()
	{
		// Start returns the data folder, which is kept so that settings.txt can be read later.
		string data = Game.Start();
		// All twelve notes start switched on.
		Assert.Equal(12, Count(Game.Run("load NotesSettingsScene", "show"), "ToggleOn-hd"));
		Game.Run(Game.Click("Note-C"));
		Assert.Equal(0, Prefs.GetInt("NoteSetting-C"));
		// Switching off the other eleven notes leaves B last. Its click is refused, so B stays on
		// and saved as 1.
		foreach (Notes note in new[] { Notes.Cs, Notes.D, Notes.Ds, Notes.E, Notes.F, Notes.Fs, Notes.G, Notes.Gs, Notes.A, Notes.As, Notes.B })
			Game.Run(Game.Click("Note-" + note));
		Assert.Contains("Note-B (500, 310) ToggleOn-hd", Game.Run("show"));
		Assert.Equal(1, Prefs.GetInt("NoteSetting-B"));

		Assert.Contains("load MainScene", Game.Run(Game.Click("Done")));
		// Done writes the prefs to settings.txt before MainScene loads.
		Assert.Contains("NoteSetting-C=0", File.ReadAllText(Path.Combine(data, "settings.txt")));
		Assert.Contains("Note-C (319, 678.5) NoteCNull-hd", Game.Run("show"));
		// B is the only note left on, so the first played note starts with "B" in each of the
		// three rounds.
		Assert.Equal(new[] { "B", "B", "B" }, Enumerable.Range(0, 3).Select(i => Game.Played(Game.Run("click 319 448", Game.Click("Note-B"))).First()[..1]));
	}

	[Fact]
	public void ScalesSettingsLockThePremiumScalesBehindTheBuyDialog()
	{
		Game.Start();
		// Ten scales are shown locked.
		Assert.Equal(10, Count(Game.Run("load ScalesSettingsScene", "show"), "GetFullVersion-hd"));
		Transform dialog = GameObject.Find("BuyAppDialog").transform;
		// After 0.16 s the dialog overshoots past 1.1 in scale, then settles at exactly one.
		Game.Run(Game.Click("Scale-DORIAN"), "wait 0.16");
		Assert.True(dialog.localScale.x > 1.1f);
		Game.Run("wait 0.8");
		Assert.Equal(Vector3.one, dialog.localScale);
		Assert.Contains("open http://itunes.apple.com/", Game.Run(Game.Click("BuyOK")));
		// The link that OK opens depends on the platform command.
		Assert.Contains("open https://play.google.com/", Game.Run("platform Android", Game.Click("BuyOK")));
		Game.Run(Game.Click("BuyCancel"), "wait 0.5");
		Assert.Equal(Vector3.zero, dialog.localScale);

		// A free toggle still saves its value.
		Game.Run(Game.Click("RandomizeNotes"));
		Assert.Equal(1, Prefs.GetInt("ScalesSetting-RandomizeNotes"));
	}

	[Fact]
	public void IntervalDirectionsActAsOneRadioGroupOnlyWhileArpeggiateIsOn()
	{
		Game.Start();
		Assert.Equal(9, Count(Game.Run("load IntervalsSettingsScene", "show"), "GetFullVersion-hd"));
		// While Arpeggiate is off, clicking a direction turns nothing on.
		Assert.Equal(0, Count(Game.Run(Game.Click("Ascending"), "show"), "ToggleOn-hd"));
		// Switching Arpeggiate on selects Descending by default.
		Assert.Contains("Descending (320, 220) ToggleOn-hd", Game.Run(Game.Click("Arpeggiate"), "show"));
		Assert.Equal(1, Prefs.GetInt("IntervalSetting-Arpeggiate"));
		string shown = Game.Run(Game.Click("Ascending"), "show");
		// Two toggles are on, Arpeggiate and Ascending, because Ascending replaced Descending.
		Assert.Equal(2, Count(shown, "ToggleOn-hd"));
		Assert.Contains("Ascending (140, 220) ToggleOn-hd", shown);
		Assert.Equal((1, 0), (Prefs.GetInt("IntervalSetting-Ascending"), Prefs.GetInt("IntervalSetting-Descending")));
		// Clicking the selected direction again keeps it selected.
		Assert.Contains("Ascending (140, 220) ToggleOn-hd", Game.Run(Game.Click("Ascending"), "show"));
		Game.Run(Game.Click("Both"));
		Assert.Equal((1, 1), (Prefs.GetInt("IntervalSetting-Ascending"), Prefs.GetInt("IntervalSetting-Descending")));
		// Reloading the scene restores Both from the prefs.
		shown = Game.Run("load IntervalsSettingsScene", "show");
		Assert.Equal(2, Count(shown, "ToggleOn-hd"));
		Assert.Contains("Both (500, 220) ToggleOn-hd", shown);
		Assert.Equal(0, Count(Game.Run(Game.Click("Arpeggiate"), Game.Click("Both"), "show"), "ToggleOn-hd"));
	}

	[Fact]
	public void BackKeyReturnsFromSettingsToTheSameModeAndFromHelpToItsOpener()
	{
		Game.Start();
		Game.Run(Game.Click("MenuScales"));
		Assert.Contains("load ScalesSettingsScene", Game.Run(Game.Click("ScalesSettings")));
		// The Menu key opens help, and Escape returns to whichever scene opened it.
		Assert.Contains("load HelpScene", Game.Run("key Menu"));
		Assert.Contains("load ScalesSettingsScene", Game.Run("key Escape"));
		string back = Game.Run("key Escape", "show");
		Assert.Contains("load MainScene", back);
		// Main comes back in the same scales mode.
		Assert.Contains("MenuScalesClick-hd", back);
	}

	[Fact]
	public void ScrollListDriftsAfterReleaseThenSpringsBackInsideItsRange()
	{
		Game.Start();
		Game.Run("load ScalesSettingsScene", "drag 520 820 520 680", "wait 0.1");
		Transform list = GameObject.Find("ScalesList").transform;
		Assert.Equal(0, list.localPosition.y);
		Game.Run("drag 200 300 200 320");
		// A 20-unit drag moves the list to 24.
		Assert.Equal(24, list.localPosition.y, 2);
		Game.Run("wait 0.1");
		// After release the list keeps drifting past 35, then springs back to 50 at the end of its
		// range.
		Assert.True(list.localPosition.y > 35);
		Game.Run("wait 3");
		Assert.Equal(50, list.localPosition.y, 1);
	}

	[Fact]
	public void ToggleSwitchSnapsToTheNearerEndAndSetsItsDirection()
	{
		Game.Start();
		// The ends are 260 and 380, so the midpoint is 320. A knob dropped at 350 snaps right, and
		// one dropped at 310 snaps left.
		Game.Run("load IntervalsSettingsScene", "drag 260 100 350 100");
		MyHorizontalToggleSwitch knob = GameObject.Find("Switch").GetComponent<MyHorizontalToggleSwitch>();
		Assert.Equal((380f, MyHorizontalToggleSwitch.Direction.RIGHT), (knob.transform.position.x, knob.direction));
		Game.Run("drag 380 100 310 100");
		Assert.Equal((260f, MyHorizontalToggleSwitch.Direction.LEFT), (knob.transform.position.x, knob.direction));
	}
}
