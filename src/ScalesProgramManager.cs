/*
 * Runs the scale-recognition quiz by moving between two states. A Play press while the answer is
 * revealed picks a random enabled scale and base note, fills four answer slots with the correct
 * scale in a random one, switches to Questioning and plays the scale; a press while Questioning
 * only replays it. An answer press plays the chosen scale from the same base note, and while
 * Questioning it also scores, reveals the answer and returns to Answer_Revealed. When the
 * randomize setting is on, shuffled note orders are cached per scale for the current question, so
 * repeated plays of a scale sound the same.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScalesProgramManager : AProgramManager {
	
	public tk2dTextMesh answerTextmeshReference;
	
	protected IntervalNote currentBaseNote;
	protected Scales.ScaleName currentCorrectScale;
	/// <summary>
	/// Sources from the last PlayNotes call; each is stopped and destroyed before new playback so
	/// sounds do not overlap.
	/// </summary>
	private AudioSource[] playingSource;
	private float INTERVAL_BETW_NOTES = 0.5f;
	private static ScalesProgramManager _instance;
	
	/// <summary>
	/// Holds the shuffled note order per scale for the current question only; it is cleared when a
	/// new randomized question begins.
	/// </summary>
	private Dictionary<Scales.ScaleName, IntervalNote[]> ansDictionary = new Dictionary<Scales.ScaleName, IntervalNote[]>();

	public static ScalesProgramManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(ScalesProgramManager)) as ScalesProgramManager;
				if (_instance == null)
					Debug.LogError("No ScalesProgramManager found!");
			}
			
			return _instance;
		}
	}
	
	private List<Scales.ScaleName> activatedScales;
	
	// Use this for initialization
	void Awake () {
		_instance = this; 
	}
	protected override void Start () {
		
		base.Start();
		
		UpdateBestScoreLabel("scalesBestScore");

		// Starting in Answer_Revealed makes the first Play press build a question.
		programState = ProgramState.Answer_Revealed;
		
		ScalesInputManager.Instance.OnReleaseAnsOptionButton += OnAnsOptionPressed;
		ScalesInputManager.Instance.OnReleasePlayButton += OnPlayBtnPressed;
		
		activatedScales = new List<Scales.ScaleName>();
		// Premium users get every scale whose stored setting is above 0; others get only unlocked
		// scales with a positive setting.
		for(int i = 0; i < (int)Scales.ScaleName.TOTAL; i++)
		{

			if(Globals.IsPremiumVersion())
			{
				if(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-" + ((Scales.ScaleName)i).ToString()) > 0)
				{
					activatedScales.Add((Scales.ScaleName)i);
				}
				
			}
			else if(!Scales.IsScaleLocked((Scales.ScaleName)i))
			{
				if(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-" + ((Scales.ScaleName)i).ToString()) > 0)
				{
					activatedScales.Add((Scales.ScaleName)i);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Answer presses also play the chosen scale while the answer is revealed, letting the user
	/// compare options without scoring.
	/// </summary>
	private void OnAnsOptionPressed(Scales.ScaleName scaleName)
	{
		if(scaleName == Scales.ScaleName.NULL)
		{
			return;
		}

		for(int i = 0 ; playingSource != null && i < playingSource.Length; i++)
		{
			if(playingSource[i] != null)
			{
				playingSource[i].Stop();
				Destroy(playingSource[i]);
			}
		}
		// Without randomizing, the full rise and fall is played; with it, the cached shuffle is
		// reused or a new one is built and cached.
		if(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-RandomizeNotes") <= 0)
		{
			playingSource = AudioManager.Instance.PlayNotes(Scales.GetNotesToPlay(currentBaseNote, scaleName, true), INTERVAL_BETW_NOTES);
		}
		else
		{
			
			IntervalNote[] notesToPlay;
			if(ansDictionary.TryGetValue(scaleName, out notesToPlay))
			{
				playingSource = AudioManager.Instance.PlayNotes(notesToPlay, INTERVAL_BETW_NOTES);
			}
			else
			{
				List<IntervalNote> notesToShuffle = new List<IntervalNote>(Scales.GetNotesToPlay(currentBaseNote, scaleName, false));
				List<IntervalNote> newOrder = new List<IntervalNote>();
				newOrder.Add(notesToShuffle[0]); //Don't randomize first note
				notesToShuffle.RemoveAt(0);
				// Draws each remaining note once at random, until the list is empty.
				while(notesToShuffle.Count > 0)
				{
					int randIndex = Random.Range(0, notesToShuffle.Count);
					newOrder.Add(notesToShuffle[randIndex]);
					notesToShuffle.RemoveAt(randIndex);
				}
				
				ansDictionary.Add(scaleName, newOrder.ToArray());
				
				playingSource = AudioManager.Instance.PlayNotes(newOrder.ToArray(), INTERVAL_BETW_NOTES);
			}
			
		}
		// A correct answer adds to the score and may raise the best score, while a wrong answer
		// resets the score to 0. Either way the correct name is shown.
		if(programState == ProgramState.Questioning)
		{
			if(scaleName == currentCorrectScale)
			{
				RightWrongLabelReference.ShowRightLabel();
				
				score++;
				UpdateScoreLabel();
				
				UpdateBestScoreLabel("scalesBestScore");
				
			}
			else
			{
				score = 0;
				UpdateScoreLabel();
				
				RightWrongLabelReference.ShowWrongLabel();
			}
			answerTextmeshReference.text = Scales.ConvertToString(currentCorrectScale);
			answerTextmeshReference.Commit();
			
			programState = ProgramState.Answer_Revealed;
			ScalesInputManager.Instance.PlayButtonReference.SetButtonDisplay(MyPlayButton.ButtonDisplay.Play);
		}
	}
	
	private void OnPlayBtnPressed()
	{
		if(programState == ProgramState.Answer_Revealed)
		{
			currentCorrectScale = GetRandomActivatedScale();
			currentBaseNote = Scales.GetRandomFirstIntervalNote();
			
			List<Scales.ScaleName> wrongScaleChoices = new List<Scales.ScaleName>(activatedScales);
			// Remove deletes the correct scale so it cannot also appear as a wrong option.
			wrongScaleChoices.Remove(currentCorrectScale);

			if(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-RandomizeNotes") > 0) //Randomize Note sequence
			{
				List<IntervalNote> notesToShuffle = new List<IntervalNote>(Scales.GetNotesToPlay(currentBaseNote, currentCorrectScale, false));
				List<IntervalNote> newOrder = new List<IntervalNote>();
				newOrder.Add(notesToShuffle[0]); //Don't randomize first note
				notesToShuffle.RemoveAt(0);
				while(notesToShuffle.Count > 0)
				{
					int randIndex = Random.Range(0, notesToShuffle.Count);
					newOrder.Add(notesToShuffle[randIndex]);
					notesToShuffle.RemoveAt(randIndex);
				}
				
				// Clearing drops the previous question's shuffles; the new correct order is cached
				// so the playback below can look it up.
				ansDictionary.Clear();
				ansDictionary.Add(currentCorrectScale, newOrder.ToArray());
			}

			// Limits the correct slot to the slots that will be filled. With 2 enabled scales it
			// is 0 or 1, and slots 2 and 3 become NULL. The wrong choices number one fewer than
			// the enabled scales, which is enough for the other filled slots.
			int randomIndex = Random.Range(0, activatedScales.Count < 4 ? activatedScales.Count : 4);
			
			Scales.ScaleName[] ansOptions = new Scales.ScaleName[4];
			for(int i = 0; i < 4; i++)
			{
				if(activatedScales.Count > i)
				{
					if(i == randomIndex)
					{
						ansOptions[i] = currentCorrectScale;
					}
					else
					{
						int randomChoice = Random.Range(0, wrongScaleChoices.Count);
						ansOptions[i] = wrongScaleChoices[randomChoice];
						wrongScaleChoices.RemoveAt(randomChoice);
					}
				}
				else //Null ans Option
				{
					ansOptions[i] = Scales.ScaleName.NULL;
				}
			}
			
			ScalesInputManager.Instance.AssignScaleToButtons(ansOptions);
			RightWrongLabelReference.HideLabel();
			answerTextmeshReference.text = string.Empty;
			answerTextmeshReference.Commit();
			
			programState = ProgramState.Questioning;
		}
		
		for(int i = 0 ; playingSource != null && i < playingSource.Length; i++)
		{
			if(playingSource[i] != null)
			{
				playingSource[i].Stop();
				Destroy(playingSource[i]);
			}
		}
		if(PreviewLabs.PlayerPrefs.GetInt("ScalesSetting-RandomizeNotes") <= 0)
		{
			playingSource = AudioManager.Instance.PlayNotes(Scales.GetNotesToPlay(currentBaseNote, currentCorrectScale, true), INTERVAL_BETW_NOTES);
		}
		else
		{
			// This lookup relies on the entry for the correct scale added when the question was
			// built.
			playingSource = AudioManager.Instance.PlayNotes(ansDictionary[currentCorrectScale], INTERVAL_BETW_NOTES);
		}
	}
	
	private Scales.ScaleName GetRandomActivatedScale()
	{
		// The int overload of Random.Range excludes the upper bound, so any index in the list can
		// be drawn.
		return activatedScales[Random.Range(0, activatedScales.Count)];
	}
}
