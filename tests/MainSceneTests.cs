/*
 * Plays the main scene, help, screenshots and the camera sizer through the Game helper, checking
 * the printed sounds and the names, positions and sprites listed by "show". Each test starts with
 * Game.Start, and the best-score test restarts on its own data folder. The tooltip test instead
 * launches the example host as a separate process, because the tooltip shows only on the first
 * main scene of a run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
	/// <summary>
	/// The screen point that plays or replays the question; the Notes, Scales and Android tests all
	/// click it.
	/// </summary>
	const string Play = "click 319 448";

	[Fact]
	public void NotesQuizScoresTheHiddenNoteAndKeepsTheBestScoreAcrossARestart()
	{
		string data = Game.Start();
		string hidden = Game.Played(Game.Run(Play)).Single();
		// A second click replays the same hidden note rather than drawing a new one.
		Assert.Equal(hidden, Game.Played(Game.Run(Play)).Single());
		// The note letter and an optional sharp are cut from the clip name, so "Cs4" gives "Cs",
		// whose button is "Note-Cs".
		string note = Regex.Match(hidden, "[A-G]s?").Value;
		Assert.Equal(new[] { hidden }, Game.Played(Game.Run(Game.Click("Note-" + note))));
		string shown = Game.Run("show");
		Assert.Contains("NotesRightWrong (200, 800) Right-hd", shown);
		Assert.Contains("NotesAnswer (440, 800) Answer" + note + "-hd", shown);
		Assert.Contains("NotesScore (120, 930) \"1\"", shown);

		hidden = Game.Played(Game.Run(Play)).Single();
		note = Regex.Match(hidden, "[A-G]s?").Value;
		string wrong = note == "C" ? "D" : "C";
		// A wrong button sounds its own note in the hidden note's octave: if the hidden note is
		// "Fs3", button "C" must play "C3". C is used unless the hidden note is C, in which case D
		// is used.
		Assert.Equal(new[] { wrong + hidden.Substring(note.Length) }, Game.Played(Game.Run(Game.Click("Note-" + wrong))));
		shown = Game.Run("show");
		Assert.Contains("NotesRightWrong (200, 800) Wrong-hd", shown);
		Assert.Contains("NotesScore (120, 930) \"0\"", shown);

		// Restarting on the same data folder must bring back the best score of 1 saved by the
		// first run.
		Game.Start(data);
		Assert.Contains("NotesBestScore (520, 930) \"1\"", Game.Run("show"));
	}

	[Fact]
	public void ScalesQuizOffersTheFreeScalesPlaysNoteByNoteAndScores()
	{
		Game.Start();
		Game.Run(Game.Click("MenuScales"));
		string output = Game.Run(Play, "show");
		Assert.Single(Game.Played(output));
		foreach (string name in new[] { "\"Major Ionian\"", "\"Lydian\"", "\"Natural Minor Aeolian\"" })
			Assert.Contains(name, output);
		Assert.Contains("ScalesOption3Text (470, 300) \"\"", output);
		Assert.Single(Game.Played(Game.Run("wait 0.5")));
		// One note sounds at once and another half a second later; the next 7 seconds must bring
		// exactly 13 more.
		Assert.Equal(13, Game.Played(Game.Run("wait 7")).Length);

		Assert.Single(Game.Played(Game.AnswerFirstOption("Scales", output)));

		PreviewLabs.PlayerPrefs.SetInt("ScalesSetting-RandomizeNotes", 1);
		string[] shuffled = Game.Played(Game.Run(Play, "wait 4"));
		Assert.Equal(8, shuffled.Length);
		// Each clip name becomes a pitch as octave times 12 plus its Notes value, so a higher
		// octave always ranks above a lower one.
		int[] pitches = shuffled.Select(n => int.Parse(n.Substring(n.Length - 1)) * 12 + (int)Enum.Parse<Notes>(n.Substring(0, n.Length - 1))).ToArray();
		// A shuffled scale must still begin on its lowest note, must not come out in ascending
		// order, and must replay in the same order.
		Assert.Equal(pitches.Min(), pitches[0]);
		Assert.NotEqual(pitches.OrderBy(p => p), pitches);
		Assert.Equal(shuffled, Game.Played(Game.Run(Play, "wait 4")));
	}

	[Fact]
	public void BottomMenuStopsTheSoundSwapsTheGroupsAndKeepsTheMode()
	{
		Game.Start();
		Game.Run(Game.Click("MenuScales"), Play);
		// Switching mode stops the scale: nothing sounds in the next two seconds.
		Assert.Empty(Game.Played(Game.Run(Game.Click("MenuNotes"), "wait 2")));
		Assert.Equal(Vector3.zero, GameObject.Find("NotesGroup").transform.position);
		// The group for the chosen mode sits at the origin, and the other is parked at 1000 on
		// every axis.
		Assert.Equal(new Vector3(1000, 1000, 1000), GameObject.Find("ScalesGroup").transform.position);
		Assert.Contains("MenuNotes (80, 60) MenuNotesClick-hd", Game.Run("show"));
		Assert.Single(Game.Played(Game.Run(Play)));

		// The chosen mode must survive a reload of MainScene.
		Assert.Contains("MenuScales (560, 60) MenuScalesClick-hd", Game.Run(Game.Click("MenuScales"), "load MainScene", "show"));
	}

	[Fact]
	public void HelpOpensFromTheButtonOrMenuKeyPagesSnapAndEscapeReturns()
	{
		Game.Start();
		Assert.Contains("load HelpScene", Game.Run(Game.Click("HelpButton")));
		Assert.Equal(0, HelpSceneManager.prevLoadedScene);
		// A 400-pixel leftward drag ends on page 2 with the pages at x = -340; a 150-pixel drag
		// from there still moves on to page 3.
		Assert.Contains("PageIndicator2 (320, 40) PageSelected-hd", Game.Run("drag 500 480 100 480", "wait 1", "show"));
		Assert.Equal(-340, GameObject.Find("HelpPages").transform.position.x, 0);
		Assert.Contains("PageIndicator3 (360, 40) PageSelected-hd", Game.Run("drag 400 480 250 480", "wait 1", "show"));
		Assert.Contains("load MainScene", Game.Run("key Escape"));
		Assert.Contains("load HelpScene", Game.Run("key Menu"));
	}

	[Fact]
	public void EscapeInMainSceneQuitsAndF9NeverOverwritesAScreenshot()
	{
		string before = Environment.CurrentDirectory;
		// Screenshots are written to relative file names, so the working folder is set to the
		// fresh data folder and restored in finally for the other tests.
		Environment.CurrentDirectory = Game.Start();
		try
		{
			File.WriteAllText("screenshot1.png", "kept");
			Game.Run("key F9", "key F9");
			Assert.Equal("kept", File.ReadAllText("screenshot1.png"));
			// With screenshot1.png already there, two F9 presses must write numbers 2 and 3 and
			// leave file 1 as it was.
			Assert.True(File.Exists("screenshot2.png") && File.Exists("screenshot3.png"));
		}
		finally
		{
			Environment.CurrentDirectory = before;
		}
		Assert.Contains("quit", Game.Run("key Escape"));
	}

	[Fact]
	public void CameraSizerGrowsTheCameraForATallerScreen()
	{
		Game.Start();
		Game.Run("screen 640 1136", "load MainScene");
		Assert.Equal(562.5f, Camera.main.orthographicSize, 3);
		Game.Run("screen 640 960", "load MainScene");
		// Going back to a 960-pixel screen must restore the size of 480 exactly.
		Assert.Equal(480f, Camera.main.orthographicSize);
	}

	static string RunExample(string moves)
	{
		// Each call starts a fresh Example.dll process on a new data folder, writes every move to
		// its standard input, closes the input and returns all of its output once it exits.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll " + Directory.CreateTempSubdirectory("ear").FullName) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process example = Process.Start(start))
		{
			example.StandardInput.Write(moves);
			example.StandardInput.Close();
			return example.StandardOutput.ReadToEnd();
		}
	}

	[Fact]
	public void TooltipShowsOnTheFirstMainSceneOfARunAndFadesAfterTwoSecondsOrAtAKey()
	{
		// Splitting on the echoed "> show" and dropping the text before the first one gives one
		// chunk per show: at start, at 2.5 s, at 4 s and after the reload.
		string[] shows = RunExample("show\nwait 2.5\nshow\nwait 1.5\nshow\nload MainScene\nshow\n").Split("> show").Skip(1).ToArray();
		Assert.Contains("OptionsTooltip (440, 780) OptionsTooltip-hd\n", shows[0]);
		Assert.Contains("OptionsTooltip (440, 780) OptionsTooltip-hd alpha 0.6", shows[1]);
		Assert.DoesNotContain("OptionsTooltip", shows[2] + shows[3]);
		// A key press must also fade the tooltip out within 1.1 seconds.
		Assert.DoesNotContain("OptionsTooltip", RunExample("key Space\nwait 1.1\nshow\n").Split("> show")[1]);
	}

	[Fact]
	public void OnAndroidTheQuizTakesTheFirstTouch()
	{
		Game.Start();
		// On Android the click still plays exactly one sound.
		Assert.Single(Game.Played(Game.Run("platform Android", Play)));
	}
}
