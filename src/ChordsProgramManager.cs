using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chords mode: sounds a random switched-on chord on a random root, then scores the player's pick
/// among four named options and keeps the best score under "chordsBestScore".
/// </summary>
public class ChordsProgramManager : AProgramManager {
	
	public tk2dTextMesh answerTextmeshReference;
	
	protected IntervalNote currentBaseNote;
	protected Chords.ChordName currentCorrectChord;
	private AudioSource[] playingSource;
	private static ChordsProgramManager _instance;
	
	public static ChordsProgramManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(ChordsProgramManager)) as ChordsProgramManager;
				if (_instance == null)
					Debug.LogError("No ChordsProgramManager found!");
			}
			
			return _instance;
		}
	}
	
	private List<Chords.ChordName> activatedChords;
	
	void Awake () {
		_instance = this; 
	}
	protected override void Start () {
		
		base.Start();
		
		UpdateBestScoreLabel("chordsBestScore");
		
		// Starting as revealed makes the first play press create a question.
		programState = ProgramState.Answer_Revealed;
		
		ChordsInputManager.Instance.OnReleaseAnsOptionButton += OnAnsOptionPressed;
		ChordsInputManager.Instance.OnReleasePlayButton += OnPlayBtnPressed;
		
		activatedChords = new List<Chords.ChordName>();
		for(int i = 0; i < (int)Chords.ChordName.TOTAL; i++)
		{
			// The free edition keeps only the free chords, whatever is saved for the others.
			if(Globals.IsPremiumVersion() || !Chords.IsChordPremium((Chords.ChordName)i))
			{
				if(PreviewLabs.PlayerPrefs.GetInt("ChordSetting-" + ((Chords.ChordName)i).ToString()) > 0)
				{
					activatedChords.Add((Chords.ChordName)i);
				}
			}
		}
	}
	
	private void OnAnsOptionPressed(Chords.ChordName chordName)
	{
		if(chordName == Chords.ChordName.NULL)
		{
			return;
		}
		
		// Pressing an option always plays that chord on the question's root, so chords can be
		// compared by ear.
		PlayChord(chordName);
		
		// Scoring happens only once per question, while it is still open.
		if(programState == ProgramState.Questioning)
		{
			if(chordName == currentCorrectChord)
			{
				RightWrongLabelReference.ShowRightLabel();
				
				score++;
				UpdateScoreLabel();
				
				UpdateBestScoreLabel("chordsBestScore");
			}
			else
			{
				score = 0;
				UpdateScoreLabel();
				
				RightWrongLabelReference.ShowWrongLabel();
			}
			answerTextmeshReference.text = Chords.ConvertToString(currentCorrectChord);
			answerTextmeshReference.Commit();
			
			programState = ProgramState.Answer_Revealed;
			ChordsInputManager.Instance.PlayButtonReference.SetButtonDisplay(MyPlayButton.ButtonDisplay.Play);
		}
	}
	
	private void OnPlayBtnPressed()
	{
		// A new question is made only after the last one was answered; otherwise this just replays
		// the current chord.
		if(programState == ProgramState.Answer_Revealed)
		{
			currentCorrectChord = activatedChords[Random.Range(0, activatedChords.Count)];
			currentBaseNote = Chords.GetRandomFirstChordNote(currentCorrectChord);
			
			List<Chords.ChordName> wrongChordChoices = new List<Chords.ChordName>(activatedChords);
			wrongChordChoices.Remove(currentCorrectChord);
			
			// The correct answer goes into one of the first min(count, 4) slots, distinct wrong
			// chords fill the other used slots, and the rest are NULL.
			int randomIndex = Random.Range(0, activatedChords.Count < 4 ? activatedChords.Count : 4);
			
			Chords.ChordName[] ansOptions = new Chords.ChordName[4];
			for(int i = 0; i < 4; i++)
			{
				if(activatedChords.Count > i)
				{
					if(i == randomIndex)
					{
						ansOptions[i] = currentCorrectChord;
					}
					else
					{
						int randomChoice = Random.Range(0, wrongChordChoices.Count);
						ansOptions[i] = wrongChordChoices[randomChoice];
						wrongChordChoices.RemoveAt(randomChoice);
					}
				}
				else
				{
					ansOptions[i] = Chords.ChordName.NULL;
				}
			}
			
			ChordsInputManager.Instance.AssignChordToButtons(ansOptions);
			RightWrongLabelReference.HideLabel();
			answerTextmeshReference.text = string.Empty;
			answerTextmeshReference.Commit();
			
			programState = ProgramState.Questioning;
		}
		
		PlayChord(currentCorrectChord);
	}
	
	/// <summary>
	/// Stops the chord that is still sounding, then sounds all notes of this one together.
	/// </summary>
	private void PlayChord(Chords.ChordName chordName)
	{
		for(int i = 0 ; playingSource != null && i < playingSource.Length; i++)
		{
			if(playingSource[i] != null)
			{
				playingSource[i].Stop();
				Destroy(playingSource[i]);
			}
		}
		playingSource = AudioManager.Instance.PlayNotes(Chords.GetNotesToPlay(currentBaseNote, chordName), 0);
	}
}
