/*
 * Base for the mode managers: Start hides the answer label (when one is assigned) and the
 * right/wrong label, then shows the score. Subclasses change score and call the label updates.
 */
using UnityEngine;

public abstract class AProgramManager : MonoBehaviour
{
	public RightWrongLabel RightWrongLabelReference;
	public AnswerLabel AnswerLabelReference;
	public MyTextLabel ScoreLabelReference, BestScoreLabelReference;
	protected int score, highScore;
	protected ProgramState programState;
	
	protected virtual void Start ()
	{
		if(AnswerLabelReference)
			AnswerLabelReference.HideLabel ();
		RightWrongLabelReference.HideLabel ();
		
		UpdateScoreLabel ();
	}
	
	protected void UpdateScoreLabel()
	{
		ScoreLabelReference.SetText (score.ToString());
	}
	
	protected void UpdateBestScoreLabel(string hashkey)
	{
		// A highScore of 0 counts as not yet loaded, so the stored best is read under hashkey. A
		// missing key gives 0. A new best is saved at once.
		if (highScore == 0)
			highScore = PlayerPrefs.GetInt (hashkey);
		
		if (highScore < score)
		{
			highScore = score;
			PlayerPrefs.SetInt (hashkey, highScore);
		}
		
		BestScoreLabelReference.SetText (highScore.ToString());
	}
}
