// The scenes, built in code as Unity's scene files would hold them: each scene's objects, their
// components, and the references between them. All sprites share one collection, whose id 0 is a
// blank sprite that no button or toggle shows.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The one collection that every sprite in every scene points at. A sprite's id is its name's
	/// index in spriteNames, so Register must fill it before any builder runs.
	/// </summary>
	static tk2dSpriteCollectionData sprites;

	/// <summary>Registers the scenes in build order.</summary>
	public static void Register()
	{
		// Register makes a new collection each time, so a restart drops the names added in the
		// last run. "blank" is added first, so it gets id 0.
		sprites = new tk2dSpriteCollectionData();
		sprites.spriteNames.Add("blank");
		// The order of these calls is the build order, so MainScene is level 0 for
		// Application.LoadLevel(int) and loadedLevel.
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("HelpScene", HelpScene);
		Engine.AddScene("NotesSettingsScene", NotesSettingsScene);
		Engine.AddScene("ScalesSettingsScene", ScalesSettingsScene);
		Engine.AddScene("IntervalsSettingsScene", IntervalsSettingsScene);
		Engine.AddScene("ChordsSettingsScene", ChordsSettingsScene);
	}

	/// <summary>The objects that the game keeps across scenes: in Unity they sit in the first scene.</summary>
	public static void Persistent()
	{
		// Four Scale entries of twelve one-second mono clips at 44100 Hz. They are indexed first
		// by the octave and then by the note, as IntervalNote holds them. Note 1 in entry 2, for
		// example, makes a clip named "Cs2".
		AudioManager audio = Make("AudioManager", 0, 0).AddComponent<AudioManager>();
		audio.scaleClipsArray = Enumerable.Range(0, 4).Select(interval => new AudioManager.Scale
		{
			notesClipsArray = Enumerable.Range(0, 12).Select(note => AudioClip.Create((Notes)note + "" + interval, 44100, 1, 44100, false)).ToArray()
		}).ToArray();
		Make("AndroidKeys", 0, 0).AddComponent<AndroidKeys>();
		Make("TakeScreenshot", 0, 0).AddComponent<TakeScreenshot>();
	}

	static void MainScene()
	{
		MainCamera();
		MainProgramManager main = Make("MainProgramManager", 0, 0).AddComponent<MainProgramManager>();
		// The four group roots sit at the origin, so their children's coordinates are screen
		// positions.
		main._NotesRootGroup = Make("NotesGroup", 0, 0).transform;
		main._IntervalsRootGroup = Make("IntervalsGroup", 0, 0).transform;
		main._ChordsRootGroup = Make("ChordsGroup", 0, 0).transform;
		main._ScalesRootGroup = Make("ScalesGroup", 0, 0).transform;
		// Each menu button sends "Load" plus its mode to this bar, for example LoadNotesScene. The
		// x values 80, 240, 400 and 560 are the centres of four 160-wide buttons across the
		// 640-wide screen.
		GameObject bar = Make("BottomMenuBar", 0, 0);
		bar.AddComponent<BottomMenuBarButtonBehaviours>();
		main._NotesBtmButton = MenuButton(bar, "Notes", 80);
		main._IntervalsBtmButton = MenuButton(bar, "Intervals", 240);
		main._ChordsBtmButton = MenuButton(bar, "Chords", 400);
		main._ScalesBtmButton = MenuButton(bar, "Scales", 560);
		tk2dButton help = TkButton("HelpButton", 60, 860, "Help-hd", 80, 80);
		// The help button sends its message to its own object, so HelpBtn must sit on that object.
		help.gameObject.AddComponent<HelpBtn>();
		help.targetObject = help.gameObject;
		help.messageName = "OnHelpButtonPressed";
		// A z of -20 puts the tooltip nearer the camera, which is at z -500, than the buttons at
		// -10.
		GameObject tooltip = Make("OptionsTooltip", 440, 780, -20);
		Sprite(tooltip, "OptionsTooltip-hd");
		Text(Make("OptionsTooltipText", 0, 0, -1, tooltip.transform), "Tap the gear for options");
		tooltip.AddComponent<OptionTooltipDisplay>();
		// Engine.Build runs no Awake until the builder returns, so every reference set here is in
		// place before any component wakes.
		NotesGroup(main._NotesRootGroup);
		ChordsGroup(main._ChordsRootGroup);
		ScalesGroup(main._ScalesRootGroup);
	}

	static void ChordsGroup(Transform group)
	{
		ChordsProgramManager manager = Make("ChordsProgramManager", 0, 0, 0, group).AddComponent<ChordsProgramManager>();
		Labels(manager, "Chords", group);
		// The answer text starts empty. ChordsProgramManager writes the chord's name into it once
		// an option is picked.
		manager.answerTextmeshReference = Text(Make("ChordsAnswer", 440, 800, -10, group), "");
		ChordsInputManager input = Make("ChordsInputManager", 0, 0, 0, group).AddComponent<ChordsInputManager>();
		input.PlayButtonReference = PlayButton("Chords", group);
		input.SettingsButtonReference = SettingsButton("Chords", group);
		// Always four buttons. ChordsProgramManager marks the unused ones NULL when fewer than
		// four chords are switched on.
		input.chordOptionButtonReferencesInSequence = OptionButtons("Chords", group);
	}

	static void NotesGroup(Transform group)
	{
		NotesProgramManager manager = Make("NotesProgramManager", 0, 0, 0, group).AddComponent<NotesProgramManager>();
		Labels(manager, "Notes", group);
		GameObject answer = Make("NotesAnswer", 440, 800, -10, group);
		// The answer starts as the blank sprite.
		Sprite(answer, "blank");
		manager.AnswerLabelReference = answer.AddComponent<AnswerLabel>();
		// Entry i is note i's sprite, for example entry 1 is "AnswerCs-hd". Name registers each
		// one so that it has an id.
		manager.AnswerLabelReference.SpriteNamesInSequence = Enumerable.Range(0, 12).Select(i => Name("Answer" + (Notes)i + "-hd")).ToArray();
		NotesInputManager input = Make("NotesInputManager", 0, 0, 0, group).AddComponent<NotesInputManager>();
		input.PlayButtonReference = PlayButton("Notes", group);
		input.SettingsButtonReference = SettingsButton("Notes", group);
		// Each note sits on the circle at the angle that NotesInputManager.WhichNotePressed gives it:
		// C at the top, then clockwise by fifths.
		input.noteButtonReferencesInSequence = Enumerable.Range(0, 12).Select(i =>
		{
			// i*7%12 is the note's step round the circle. For G (i = 7), 49 % 12 = 1, so the angle
			// is 90 - 30 = 60 degrees. That places G at x = 319 + 230*0.5 = 434 and y = 448.5 +
			// 230*0.866 ≈ 647.7, just clockwise of C at (319, 678.5).
			float angle = (90 - 30 * (i * 7 % 12)) * Mathf.PI / 180;
			// Passing "NoteC" makes Button register "NoteC-hd", "NoteCClick-hd" and
			// "NoteCNull-hd".
			return Button("Note-" + (Notes)i, 319 + 230 * (float)System.Math.Cos(angle), 448.5f + 230 * Mathf.Sin(angle), group, "Note" + (Notes)i);
		}).ToArray();
	}

	static void ScalesGroup(Transform group)
	{
		ScalesProgramManager manager = Make("ScalesProgramManager", 0, 0, 0, group).AddComponent<ScalesProgramManager>();
		Labels(manager, "Scales", group);
		manager.answerTextmeshReference = Text(Make("ScalesAnswer", 440, 800, -10, group), "");
		ScalesInputManager input = Make("ScalesInputManager", 0, 0, 0, group).AddComponent<ScalesInputManager>();
		input.PlayButtonReference = PlayButton("Scales", group);
		input.SettingsButtonReference = SettingsButton("Scales", group);
		input.scaleOptionButtonReferencesInSequence = OptionButtons("Scales", group);
	}

	static void HelpScene()
	{
		MainCamera();
		Make("HelpSceneManager", 0, 0).AddComponent<HelpSceneManager>();
		GameObject pages = Make("HelpPages", 320, 480);
		// The pages sit at local x 0, 660 and 1320. A box 2000 wide centred at 660 spans -340 to
		// 1660, so it covers all three pages.
		Box(pages, 2000, 960).center = new Vector3(660, 0, 0);
		TouchScrollHorizontal scroll = pages.AddComponent<TouchScrollHorizontal>();
		scroll.pageCenters = Enumerable.Range(1, 3).Select(i => Sprite(Make("HelpPage" + i, 660 * (i - 1), 0, 0, pages.transform), "HelpPage" + i + "-hd").transform).ToArray();
		// The indicators are roots, not children of HelpPages, so they stay in place while the
		// pages scroll. They sit at x 280, 320 and 360.
		scroll.pageIndicators = Enumerable.Range(1, 3).Select(i => Sprite(Make("PageIndicator" + i, 280 + 40 * (i - 1), 40, -10), "PageNotSelected-hd")).ToArray();
		scroll.pageSelectedSpriteName = Name("PageSelected-hd");
		scroll.pageNotSelectedSpriteName = "PageNotSelected-hd";
	}

	static void NotesSettingsScene()
	{
		MainCamera();
		NotesSettingsManager manager = Make("NotesSettingsManager", 0, 0).AddComponent<NotesSettingsManager>();
		// Three columns and four rows. Toggle 4, for example, sits at x = 140 + 180*1 = 320 and y
		// = 760 - 150*1 = 610.
		manager.toggleButtons = Enumerable.Range(0, 12).Select(i => Toggle("Note-" + (Notes)i, 140 + 180 * (i % 3), 760 - 150 * (i / 3))).ToArray();
		DoneButton(manager);
	}

	static void ScalesSettingsScene()
	{
		MainCamera();
		ScalesSettingsManager manager = Make("ScalesSettingsManager", 0, 0).AddComponent<ScalesSettingsManager>();
		Transform list = ScrollList("ScalesList");
		// The rows are 56 apart, going down from y 820. They are children of the list, so they
		// move when it scrolls.
		manager.toggleButtons = Enumerable.Range(0, (int)Scales.ScaleName.TOTAL).Select(i => Toggle("Scale-" + (Scales.ScaleName)i, 520, 820 - 56 * i, list)).ToArray();
		manager.randomizeNotesButton = Toggle("RandomizeNotes", 520, 80, list);
		DoneButton(manager);
		BuyDialog();
	}

	static void ChordsSettingsScene()
	{
		MainCamera();
		ChordsSettingsManager manager = Make("ChordsSettingsManager", 0, 0).AddComponent<ChordsSettingsManager>();
		Transform list = ScrollList("ChordsList");
		list.GetComponent<TouchScrollVertical>().maxYOffset = 56 * 27;
		manager.toggleButtons = Enumerable.Range(0, (int)Chords.ChordName.TOTAL).Select(i => Toggle("Chord-" + (Chords.ChordName)i, 520, 820 - 56 * i, list)).ToArray();
		DoneButton(manager);
		BuyDialog();
	}

	static void IntervalsSettingsScene()
	{
		MainCamera();
		IntervalsSettingsManager manager = Make("IntervalsSettingsManager", 0, 0).AddComponent<IntervalsSettingsManager>();
		// Two columns and six rows. Toggle 5, for example, sits at x = 470 and y = 820 - 80*2 =
		// 660.
		manager.toggleButtons = Enumerable.Range(0, 12).Select(i => Toggle("Interval-" + (Intervals.IntervalName)i, 170 + 300 * (i % 2), 820 - 80 * (i / 2))).ToArray();
		manager.arpeggiateButton = Toggle("Arpeggiate", 320, 320);
		manager.ascendingButton = Toggle("Ascending", 140, 220);
		manager.descendingButton = Toggle("Descending", 320, 220);
		manager.bothButton = Toggle("Both", 500, 220);
		DoneButton(manager);
		BuyDialog();
		GameObject knob = Make("Switch", 320, 100, -10);
		Sprite(knob, "SwitchKnob-hd");
		Box(knob, 60, 60);
		// The knob's box is 60 square, and its switch is given a width of 120.
		knob.AddComponent<MyHorizontalToggleSwitch>().width = 120;
	}

	/// <summary>A scrolling list whose collider lies behind the toggles on it.</summary>
	static Transform ScrollList(string name)
	{
		GameObject list = Make(name, 0, 0);
		// The box spans x 0 to 640 and y -2000 to 2000. The toggles at z -10 lie nearer the camera
		// than this box at z 0, so Physics.Raycast, which keeps the nearest hit, returns the
		// toggle and not the list.
		Box(list, 640, 4000).center = new Vector3(320, 0, 0);
		list.AddComponent<TouchScrollVertical>();
		return list.transform;
	}

	static MyToggleButton Toggle(string name, float x, float y, Transform parent = null)
	{
		GameObject go = Make(name, x, y, -10, parent);
		// Every toggle starts off. The settings manager sets the saved state later, after the
		// toggle's own setup.
		Sprite(go, "ToggleOff-hd");
		Box(go, 120, 48);
		MyToggleButton toggle = go.AddComponent<MyToggleButton>();
		toggle.toggledStateSpriteName = Name("ToggleOn-hd");
		toggle.nonToggledStateSpriteName = "ToggleOff-hd";
		// This registers whatever name the new component already holds in that field, so that it
		// has an id.
		Name(toggle.getFullVersionSpriteName);
		return toggle;
	}

	static void DoneButton(MonoBehaviour manager)
	{
		tk2dButton done = TkButton("Done", 560, 920, "Done-hd", 120, 60);
		// The message goes to the manager's object. ChordsSettingsManager, for example, flushes
		// the saved values there and loads MainScene.
		done.targetObject = manager.gameObject;
		done.messageName = "OnDoneButtonPressed";
	}

	/// <summary>The buy dialog, scaled to zero until it is shown.</summary>
	static void BuyDialog()
	{
		GameObject dialog = Make("BuyAppDialog", 320, 480, -100);
		// A scale of zero also hides the OK and Cancel children from Host.Show, because their
		// lossy scale is zero too.
		dialog.transform.localScale = Vector3.zero;
		Sprite(dialog, "BuyAppDialog-hd");
		Box(dialog, 520, 320);
		BuyAppDialogPanel panel = dialog.AddComponent<BuyAppDialogPanel>();
		panel.okButton = TkButton("BuyOK", -110, -100, "OK-hd", 180, 80, dialog.transform);
		panel.cancelButton = TkButton("BuyCancel", 110, -100, "Cancel-hd", 180, 80, dialog.transform);
	}

	static void MainCamera()
	{
		// The camera sits at the centre of the 640 x 960 screen, far in front of every object.
		GameObject camera = Make("Main Camera", 320, 480, -500);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraSizer>();
	}

	static void Labels(AProgramManager manager, string mode, Transform group)
	{
		GameObject rightWrong = Make(mode + "RightWrong", 200, 800, -10, group);
		// The label starts on the Right sprite. The Wrong sprite is only registered so that it has
		// an id.
		Sprite(rightWrong, "Right-hd");
		manager.RightWrongLabelReference = rightWrong.AddComponent<RightWrongLabel>();
		manager.RightWrongLabelReference.RightSpriteName = "Right-hd";
		manager.RightWrongLabelReference.WrongSpriteName = Name("Wrong-hd");
		// The score sits at the top left and the best score at the top right.
		manager.ScoreLabelReference = TextLabel(mode + "Score", 120, 930, group);
		manager.BestScoreLabelReference = TextLabel(mode + "BestScore", 520, 930, group);
	}

	static MyTextLabel TextLabel(string name, float x, float y, Transform group)
	{
		GameObject label = Make(name, x, y, -10, group);
		Text(label, "");
		return label.AddComponent<MyTextLabel>();
	}

	static MyPlayButton PlayButton(string mode, Transform group)
	{
		// The Play button sits at the centre of the note circle, with a round collider of radius
		// 70.
		GameObject play = Make(mode + "Play", 319, 448.5f, -10, group);
		Sprite(play, "Play-hd");
		play.AddComponent<SphereCollider>().radius = 70;
		MyPlayButton button = play.AddComponent<MyPlayButton>();
		button.playButtonDownName = Name("PlayClick-hd");
		button.replayButtonUpName = Name("Replay-hd");
		button.replayButtonDownName = Name("ReplayClick-hd");
		return button;
	}

	static MyButton SettingsButton(string mode, Transform group)
	{
		MyButton button = Button(mode + "Settings", 580, 860, group, "Settings");
		button.gameObject.AddComponent<SphereCollider>().radius = 40;
		return button;
	}

	/// <summary>Four answer buttons, one in each quadrant of the answer frame, each with a text child.</summary>
	static MyButton[] OptionButtons(string mode, Transform group)
	{
		return Enumerable.Range(0, 4).Select(i =>
		{
			// Option 0 sits at (170, 600), option 1 at (470, 600), option 2 at (170, 300) and
			// option 3 at (470, 300).
			MyButton button = Button(mode + "Option" + i, i % 2 == 0 ? 170 : 470, i < 2 ? 600 : 300, group, "Option");
			Text(Make(mode + "Option" + i + "Text", 0, 0, -1, button.transform), "");
			return button;
		}).ToArray();
	}

	static MyButton Button(string name, float x, float y, Transform group, string sprite)
	{
		GameObject go = Make(name, x, y, -10, group);
		Sprite(go, sprite + "-hd");
		MyButton button = go.AddComponent<MyButton>();
		// The Click and Null sprites are only registered here. The plain sprite is the one shown
		// at first.
		button.buttonDownName = Name(sprite + "Click-hd");
		button.buttonNullName = Name(sprite + "Null-hd");
		return button;
	}

	static tk2dButton MenuButton(GameObject bar, string mode, float x)
	{
		// TkButton registers only the plain sprite, so the click sprite is added here.
		Name("Menu" + mode + "Click-hd");
		tk2dButton button = TkButton("Menu" + mode, x, 60, "Menu" + mode + "-hd", 160, 120, bar.transform);
		button.targetObject = bar;
		button.messageName = "Load" + mode + "Scene";
		return button;
	}

	static tk2dButton TkButton(string name, float x, float y, string sprite, float width, float height, Transform parent = null)
	{
		GameObject go = Make(name, x, y, -10, parent);
		Sprite(go, sprite);
		Box(go, width, height);
		return go.AddComponent<tk2dButton>();
	}

	static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set first, so the given coordinates are local to it. A child at (0, 0, -1)
		// sits on its parent, one unit nearer the camera. A null parent makes a root, and a scene
		// load destroys roots that are not kept.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// A depth of 1 is enough for rays cast along z.
		box.size = new Vector3(width, height, 1);
		return box;
	}

	static tk2dSprite Sprite(GameObject go, string name)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.Collection = sprites;
		// The name's index in the list is its id. For a new name, Name has just appended it, so
		// IndexOf finds it.
		sprite.spriteId = sprites.spriteNames.IndexOf(Name(name));
		return sprite;
	}

	static tk2dTextMesh Text(GameObject go, string text)
	{
		tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>Adds the sprite name to the collection.</summary>
	static string Name(string name)
	{
		// Each name is added once, so an id never changes and IndexOf always finds that one entry.
		if (!sprites.spriteNames.Contains(name))
			sprites.spriteNames.Add(name);
		return name;
	}
}
