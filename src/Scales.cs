/*
 * Defines the scales the quiz knows, their display names and a table of semitone steps for each
 * one. GetNotesToPlay walks a scale's steps from a base note, keeping each note within 0–11 by
 * carrying into the next or previous interval. GetRandomFirstIntervalNote supplies that base note,
 * and IsScaleLocked marks which scales are available without the premium version.
 */
using UnityEngine;

[System.Serializable]
public class Scales {
	
	public enum ScaleName {
		MAJOR_IONIAN,
		DORIAN,
		PHRYGIAN,
		LYDIAN,
		MIXOLYDIAN,
		NATURAL_MINOR_AEOLIAN,
		LOCRIAN,
		HARMONIC_MINOR,
		MELODIC_MINOR,
		MAJOR_PENTATONIC,
		MINOR_PENTATONIC,
		WHOLE_TONE,
		DIMISHED_WHOLE_TONE,
		/// <summary>
		/// TOTAL equals the count of real scales (13) and is used as a loop bound over them; NULL
		/// follows it and marks an empty answer slot.
		/// </summary>
		TOTAL,
		NULL
	}

	/// <summary>
	/// Newlines split multi-word names over several lines; TOTAL, NULL and any value not listed
	/// return an empty string.
	/// </summary>
	public static string ConvertToString(ScaleName scaleName)
	{
		switch(scaleName)
		{
		case ScaleName.DIMISHED_WHOLE_TONE:
			return "Diminished\nWhole\nTone";
		case ScaleName.DORIAN:
			return "Dorian";
		case ScaleName.HARMONIC_MINOR:
			return "Harmonic\nMinor";
		case ScaleName.LOCRIAN:
			return "Locrian";
		case ScaleName.LYDIAN:
			return "Lydian";
		case ScaleName.MAJOR_IONIAN:
			return "Major\nIonian";
		case ScaleName.MAJOR_PENTATONIC:
			return "Major\nPentatonic";
		case ScaleName.MELODIC_MINOR:
			return "Melodic\nMinor";
		case ScaleName.MINOR_PENTATONIC:
			return "Minor\nPentatonic";
		case ScaleName.MIXOLYDIAN:
			return "Mixolydian";
		case ScaleName.NATURAL_MINOR_AEOLIAN:
			return "Natural\nMinor\nAeolian";
		case ScaleName.PHRYGIAN:
			return "Phrygian";
		case ScaleName.WHOLE_TONE:
			return "Whole\nTone";
		default:
			return string.Empty;
		}
		
	}
	
	/// <summary>
	/// Returns one more note than there are steps, with the base note first and each later note
	/// being its predecessor plus one step. With includeDecrement true, a seven-note scale gives 14
	/// steps and 15 notes, rising and falling back to the base; with it false, it gives 7 steps and
	/// 8 notes.
	/// </summary>
	public static IntervalNote[] GetNotesToPlay(IntervalNote baseIntervalNote, ScaleName scaleName, bool includeDecrement)
	{
		// An empty answer slot has no notes, so null comes back instead of an array.
		if(scaleName == ScaleName.NULL)
		{
			return null;
		}

		int[] baseScaleIncrementsOrdering = GetScaleIncrementOrder(scaleName);
		
		// Keeps only positive steps, which leaves just the ascending run; shuffling callers pass
		// false so no descending repeats are mixed in.
		if(!includeDecrement)
		{
			System.Collections.Generic.List<int> newScaleIncrementsOrdering =  new System.Collections.Generic.List<int>();
			for(int i = 0; i < baseScaleIncrementsOrdering.Length; i++)
			{
				if(baseScaleIncrementsOrdering[i] > 0)
				{
					newScaleIncrementsOrdering.Add(baseScaleIncrementsOrdering[i]);
				}
			}
			baseScaleIncrementsOrdering = newScaleIncrementsOrdering.ToArray();
		}
		
		IntervalNote[] notesToPlay = new IntervalNote[baseScaleIncrementsOrdering.Length+1];
		notesToPlay[0] = baseIntervalNote;
		for(int i = 1; i < notesToPlay.Length; i++)
		{
			notesToPlay[i].interval = notesToPlay[i-1].interval;
			notesToPlay[i].note = notesToPlay[i-1].note + baseScaleIncrementsOrdering[i-1];
			// Wraps into the next interval, e.g. note 10 in interval 0 plus a step of 2 gives 12,
			// stored as note 0 in interval 1. A single wrap is enough because no step exceeds 3
			// semitones.
			if(notesToPlay[i].note >= 12)
			{
				notesToPlay[i].note -= 12;
				notesToPlay[i].interval++;
			}
			else if(notesToPlay[i].note < 0)
			{
				notesToPlay[i].note += 12;
				notesToPlay[i].interval--;
			}
		}
		return notesToPlay;
	}
	
	/// <summary>
	/// Each table lists its rising steps first and then the falling ones, which sum to the negative
	/// of the rising ones, so playback ends on the base note. Major, for example, rises
	/// 2+2+1+2+2+2+1 = 12 semitones and falls by 12.
	/// </summary>
	private static int[] GetScaleIncrementOrder(ScaleName scaleName)
	{
		switch(scaleName)
		{
		case ScaleName.DIMISHED_WHOLE_TONE:
			return new int[]{1,2,1,2,2,2,2,-2,-2,-2,-2,-1,-2,-1};
		case ScaleName.DORIAN:
			return new int[]{2,1,2,2,2,1,2,-2,-1,-2,-2,-2,-1,-2};
		case ScaleName.HARMONIC_MINOR:
			return new int[]{2,1,2,2,1,3,1,-1,-3,-1,-2,-2,-1,-2};
		case ScaleName.LOCRIAN:
			return new int[]{1,2,2,1,2,2,2,-2,-2,-2,-1,-2,-2,-1};
		case ScaleName.LYDIAN:
			return new int[]{2,2,2,1,2,2,1,-1,-2,-2,-1,-2,-2,-2};
		case ScaleName.MAJOR_IONIAN:
			return new int[]{2,2,1,2,2,2,1,-1,-2,-2,-2,-1,-2,-2};
		case ScaleName.MAJOR_PENTATONIC:
			return new int[]{2,2,3,2,3,-3,-2,-3,-2,-2};
		case ScaleName.MELODIC_MINOR:
			return new int[]{2,1,2,2,2,2,1,-2,-2,-1,-2,-2,-1,-2};
		case ScaleName.MINOR_PENTATONIC:
			return new int[]{3,2,2,3,2,-2,-3,-2,-2,-3};
		case ScaleName.MIXOLYDIAN:
			return new int[]{2,2,1,2,2,1,2,-2,-1,-2,-2,-1,-2,-2};
		case ScaleName.NATURAL_MINOR_AEOLIAN:
			return new int[]{2,1,2,2,1,2,2,-2,-2,-1,-2,-2,-1,-2};
		case ScaleName.PHRYGIAN:
			return new int[]{1,2,2,2,1,2,2,-2,-2,-1,-2,-2,-2,-1};
		case ScaleName.WHOLE_TONE:
			return new int[]{2,2,2,2,2,-2,-2,-2,-2,-2};
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the note is 0–11. Notes 10 and 11 get
	/// interval 0 and the rest interval 1, so a one-octave rise from note 11 in interval 0 ends at
	/// note 11 in interval 1.
	/// </summary>
	public static IntervalNote GetRandomFirstIntervalNote()
	{
		IntervalNote intervalNote = new IntervalNote();
		intervalNote.note = Random.Range(0,12);
		if(intervalNote.note > 9)
		{
			intervalNote.interval = 0;
		}
		else
		{
			intervalNote.interval = 1;
		}
		
		return intervalNote;
	}
	
	
	public static bool IsScaleLocked(ScaleName scale)
	{
		// Only these three scales are unlocked; every other value, TOTAL and NULL included,
		// reports locked.
		if(scale == ScaleName.MAJOR_IONIAN || scale == ScaleName.NATURAL_MINOR_AEOLIAN || scale == ScaleName.LYDIAN)
		{
			return false;
		}
		
		return true;
	}
	
	
}
