// The host's part of Unity: registers the scenes, creates the objects that the game keeps across
// scenes, runs the frame loop on the player's moves, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Starts the game afresh, with its saved values in that folder, and loads MainScene.</summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		Scenes.Register();
		Engine.Build(Scenes.Persistent);
		Do("load MainScene");
	}

	/// <summary>Carries out one move and echoes it; text after # is a comment.</summary>
	public static void Do(string line)
	{
		line = line.Split('#')[0].Trim();
		if (line == "")
			return;
		Engine.Print("> " + line);
		int loads = Engine.LoadCount;
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (w[0])
		{
		case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
		case "click": Press(new Vector3(n[0], n[1], 0), new Vector3(n[0], n[1], 0), 1); break;
		case "drag": Press(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0), 5); break;
		case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
		case "wait": for (int i = (int)Math.Round(n[0] / Time.deltaTime); i > 0; i--) Engine.Frame(); break;
		case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1], true); break;
		case "screen": Screen.width = (int)n[0]; Screen.height = (int)n[1]; break;
		case "show": Engine.Print(Show()); break;
		default: Engine.Print("unknown move: " + w[0]); break;
		}
		// A loaded scene runs its Start in the next frame, before the screen first shows it.
		if (Engine.LoadCount != loads)
			Engine.Frame();
	}

	/// <summary>Presses at one point, moves to the other over that many held frames, and releases there.</summary>
	static void Press(Vector3 from, Vector3 to, int steps)
	{
		Input.SetMouse(from, true);
		Engine.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Input.SetMouse(from + (to - from) * ((float)i / steps), true);
			Engine.Frame();
		}
		Input.SetMouse(to, false);
		Engine.Frame();
	}

	/// <summary>Each active object in the camera's view, not scaled to zero and not transparent.</summary>
	public static string Show()
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
		StringBuilder shown = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "camera ({0}, {1}) size {2}", c.x, c.y, h));
		foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
		{
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			Vector3 p = go.transform.position, s = go.transform.lossyScale;
			float alpha = sprite != null ? sprite.color.a : text != null ? text.color.a : 0;
			if (alpha <= 0 || s.x == 0 || s.y == 0 || Math.Abs(p.x - c.x) > w || Math.Abs(p.y - c.y) > h)
				continue;
			shown.AppendFormat(CultureInfo.InvariantCulture, "\n  {0} ({1:0.#}, {2:0.#})", go.name, p.x, p.y);
			if (sprite != null)
				shown.Append(" " + sprite.CurrentSpriteName);
			if (text != null)
				shown.Append(" \"" + text.text.Replace("\n", " ") + "\"");
			if (alpha < 1)
				shown.AppendFormat(CultureInfo.InvariantCulture, " alpha {0:0.00}", alpha);
		}
		return shown.ToString();
	}
}
