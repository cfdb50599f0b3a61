using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Drives the game through example/'s host, as a player would.</summary>
static class Game
{
	public static string Start(string dataPath = null)
	{
		dataPath = dataPath ?? Directory.CreateTempSubdirectory("ear").FullName;
		Host.Start(dataPath);
		UnityEngine.Random.InitState(7);
		Run(Click("MenuNotes"));
		return dataPath;
	}

	/// <summary>Carries out the moves and gives what the game printed meanwhile.</summary>
	public static string Run(params string[] moves)
	{
		int from = Engine.Output.Count;
		foreach (string move in moves)
			Host.Do(move);
		return string.Join("\n", Engine.Output.Skip(from));
	}

	public static string Click(string objectName)
	{
		Vector3 p = GameObject.Find(objectName).transform.position;
		return "click " + p.x + " " + p.y;
	}

	public static string[] Played(string output) { return Regex.Matches(output, "play (\\w+)").Select(m => m.Groups[1].Value).ToArray(); }

	/// <summary>Answers the open question with the first option; the label and score must agree with the answer shown.</summary>
	public static string AnswerFirstOption(string mode, string question)
	{
		string option = Regex.Match(question, mode + "Option0Text \\(170, 600\\) (\".*\")").Groups[1].Value;
		string output = Run(Click(mode + "Option0"), "show");
		bool right = output.Contains(mode + "Answer (440, 800) " + option);
		Assert.Contains(right ? "Right-hd" : "Wrong-hd", output);
		Assert.Contains(mode + "Score (120, 930) \"" + (right ? 1 : 0) + "\"", output);
		return output;
	}
}
