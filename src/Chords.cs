/*
 * Chord catalogue. For each ChordName it holds a display string, semitone steps between successive
 * chord tones, and a note threshold that decides which interval (scaleClipsArray entry in
 * AudioManager) the root goes in. GetNotesToPlay takes a root note 0–11, often from
 * GetRandomFirstChordNote, and walks the steps, wrapping a note past 11 into the next interval.
 * IsChordPremium separates the three free chords from the rest.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Chords
{
	/// <summary>
	/// TOTAL and NULL are not chords: the lookups below give an empty string, null or 0 for them.
	/// ChordsInputManager uses NULL for an empty answer button.
	/// </summary>
	public enum ChordName
	{MAJOR, MAJOR6, MAJOR7, MAJOR69, MAJOR7b5, MAJOR9, MAJOR9h11, MAJOR11, MAJOR13, MAJOR13h11,
		SUS2, SUS4,
		AUGMENTED, AUGMENTED7,
		MINOR, MINOR6, MINOR7, MINOR69, MINOR7b5, MINMAJ7, MINMAJ11, MINMAJ13, MINOR9, MINOR11, MINOR13,
		DIMINISHED, DIMINISHED7,
		DOMINANT7, DOMINANT7SUS4, DOMINANT7b5, DOMINANT7h5, DOMINANT7b9, DOMINANT7h9, DOMINANT7h5b9, DOMINANT7h5h9,
		DOMINANT9b5, DOMINANT9h5, DOMINANT11b9, DOMINANT13h11, DOMINANT13b9,
		TOTAL,
		NULL}
	
	public Chords (){}
	
	/// <summary>
	/// Display text for answer buttons; TOTAL, NULL and any unlisted value give an empty string.
	/// </summary>
	public static string ConvertToString (ChordName chordName)
	{
		switch (chordName)
		{
		case ChordName.MAJOR: 	return "Maj";
		case ChordName.MAJOR6: 		return "Maj 6";
		case ChordName.MAJOR7: 		return "Maj 7";
		case ChordName.MAJOR69: 	return "Maj 6/9";
		case ChordName.MAJOR7b5: 		return "Maj 7b5";
		case ChordName.MAJOR9: 		return "Maj 9";
		case ChordName.MAJOR9h11: 		return "Maj 9 #11";
		case ChordName.MAJOR11: 		return "Maj 11";
		case ChordName.MAJOR13: 		return "Maj 13";
		case ChordName.MAJOR13h11: 		return "Maj 13 #11";
		case ChordName.SUS2: 	return "Sus 2";
		case ChordName.SUS4: 		return "Sus 4";
		case ChordName.AUGMENTED: 		return "Aug";
		case ChordName.AUGMENTED7: 		return "Aug 7";
		case ChordName.MINOR: 	return "Min";
		case ChordName.MINOR6: 		return "Min 6";
		case ChordName.MINOR7: 		return "Min 7";
		case ChordName.MINOR69: 	return "Min 6/9";
		case ChordName.MINOR7b5: 		return "Min 7b5";
		case ChordName.MINMAJ7: 		return "Min Maj 7";
		case ChordName.MINMAJ11: 		return "Min Maj 11";
		case ChordName.MINMAJ13: 		return "Min Maj 13";
		case ChordName.MINOR9: 		return "Min 9";
		case ChordName.MINOR11: 		return "Min 11";
		case ChordName.MINOR13: 		return "Min 13";
		case ChordName.DIMINISHED: 			return "Dim";
		case ChordName.DIMINISHED7: 			return "Dim 7";
		case ChordName.DOMINANT7: 	return "Dom 7";
		case ChordName.DOMINANT7SUS4: 	return "Dom 7 sus 4";
		case ChordName.DOMINANT7b5: 	return "Dom 7 b5";
		case ChordName.DOMINANT7h5: 	return "Dom 7 #5";
		case ChordName.DOMINANT7b9: 	return "Dom 7 b9";
		case ChordName.DOMINANT7h9: return "Dom 7 #9";
		case ChordName.DOMINANT7h5b9: return "Dom 7 #5 b9";
		case ChordName.DOMINANT7h5h9: return "Dom 7 #5 #9";
		case ChordName.DOMINANT9b5: return "Dom 9 b5";
		case ChordName.DOMINANT9h5: return "Dom 9 #5";
		case ChordName.DOMINANT11b9: return "Dom 11 b9";
		case ChordName.DOMINANT13h11: return "Dom 13 #11";
		case ChordName.DOMINANT13b9: return "Dom 13 b9";
		default: return string.Empty;
		}
	}
	
	public static IntervalNote[] GetNotesToPlay(IntervalNote baseIntervalNote, ChordName chordName)
	{
		// NULL yields no notes at all.
		if (chordName == ChordName.NULL)
			return null;
		
		int[] orderedInc = GetChordIncrementOrder (chordName);
		// One note more than there are steps: the root plus one note per step.
		IntervalNote[] notesForChord = new IntervalNote[orderedInc.Length+1];
		
		notesForChord[0] = new IntervalNote();
		notesForChord[0].note = baseIntervalNote.note;
		// The root goes in interval 0 when its note reaches the chord's threshold, otherwise in
		// interval 1.
		if(notesForChord[0].note >= Interval0ToStartAtNote(chordName))
			notesForChord[0].interval = 0;
		else
			notesForChord[0].interval = 1;
		
		for(int i=1; i<notesForChord.Length; i++)
		{
			// Each note starts in the previous note's interval and adds one step. A result of 12
			// or more wraps and moves up one interval. Steps are at most 8, so one wrap is enough.
			// Example: MAJOR from root 0 has threshold 12, which puts the root in interval 1. Then
			// come notes 4 and 7, and 7+5=12 wraps to note 0 in interval 2.
			notesForChord [i].interval = notesForChord [i - 1].interval;
			notesForChord[i].note = notesForChord[i-1].note + orderedInc[i-1];
			if (notesForChord[i].note >= 12)
			{
				notesForChord[i].note -= 12;
				notesForChord [i].interval++;
			}
		}
		
		// Each note is logged 1-based as interval-note. MAJOR from root 0 logs "MAJOR 2-1 2-5 2-8
		// 3-1".
		string log = chordName.ToString() + " ";
		for (int i = 0; i < notesForChord.Length; i++)
		{
			log += (notesForChord [i].interval + 1) + "-" + (notesForChord [i].note + 1) + " " ;
		}
		Debug.Log (log);
		
		return notesForChord;
	}
	
	/// <summary>
	/// Steps between successive tones, not offsets from the root. Steps summing to 12, as MAJOR's
	/// 4, 3, 5, end on the root one interval higher. DOMINANT13b9's steps sum to 21.
	/// </summary>
	private static int[] GetChordIncrementOrder (ChordName chordName)
	{
		switch (chordName)
		{
		case ChordName.MAJOR: 	return new int[] { 4, 3, 5 };
		case ChordName.MAJOR6: 		return new int[] { 4, 3, 2 };
		case ChordName.MAJOR7: 		return new int[] { 4, 3, 4 };
		case ChordName.MAJOR69: 	return new int[] { 4, 3, 2, 5 };
		case ChordName.MAJOR7b5: 		return new int[] { 4, 2, 5 };
		case ChordName.MAJOR9: 		return new int[] { 4, 3, 4, 3 };
		case ChordName.MAJOR9h11: 		return new int[] { 4, 3, 4, 3, 4 };
		case ChordName.MAJOR11: 		return new int[] { 4, 3, 4, 3, 3 };
		case ChordName.MAJOR13: 		return new int[] { 4, 3, 4, 3, 3, 4 };
		case ChordName.MAJOR13h11: 		return new int[] { 4, 3, 4, 3, 4, 3 };
		case ChordName.SUS2: 	return new int[] { 2, 5 };
		case ChordName.SUS4: 		return new int[] { 5, 2 };
		case ChordName.AUGMENTED: 		return new int[] { 4, 4, 4 };
		case ChordName.AUGMENTED7: 		return new int[] { 4, 4, 3 };
		case ChordName.MINOR: 	return new int[] { 3, 4, 5 };
		case ChordName.MINOR6: 		return new int[] { 3, 4, 2 };
		case ChordName.MINOR7: 		return new int[] { 3, 4, 3 };
		case ChordName.MINOR69: 	return new int[] { 3, 4, 2, 5 };
		case ChordName.MINOR7b5: 		return new int[] { 3, 3, 4 };
		case ChordName.MINMAJ7: 		return new int[] { 3, 4, 4 };
		case ChordName.MINMAJ11: 		return new int[] { 3, 4, 4, 3, 3 };
		case ChordName.MINMAJ13: 		return new int[] { 3, 4, 4, 3, 3, 4 };
		case ChordName.MINOR9: 		return new int[] { 3, 4, 3, 4 };
		case ChordName.MINOR11: 		return new int[] { 3, 4, 3, 4, 3 };
		case ChordName.MINOR13: 		return new int[] { 3, 4, 3, 4, 3, 4 };
		case ChordName.DIMINISHED: 		return new int[] { 3, 3, 6 };
		case ChordName.DIMINISHED7: 		return new int[] { 3, 3, 3 };
		case ChordName.DOMINANT7: 			return new int[] { 4, 3, 3 };
		case ChordName.DOMINANT7SUS4: 			return new int[] { 5, 2, 3 };
		case ChordName.DOMINANT7b5: 			return new int[] { 4, 2, 4 };
		case ChordName.DOMINANT7h5: 			return new int[] { 4, 4, 2 };
		case ChordName.DOMINANT7b9: 			return new int[] { 4, 3, 3, 3 };
		case ChordName.DOMINANT7h9: 			return new int[] { 4, 3, 3, 5 };
		case ChordName.DOMINANT7h5b9: 			return new int[] { 4, 4, 2, 3 };
		case ChordName.DOMINANT7h5h9: 			return new int[] { 4, 4, 2, 5 };
		case ChordName.DOMINANT9b5: 			return new int[] { 4, 2, 4, 4 };
		case ChordName.DOMINANT9h5: 			return new int[] { 4, 4, 2, 4 };
		case ChordName.DOMINANT11b9: 			return new int[] { 4, 3, 3, 3, 4 };
		case ChordName.DOMINANT13h11: 			return new int[] { 4, 3, 3, 4, 4, 3 };
		case ChordName.DOMINANT13b9: 			return new int[] { 4, 3, 3, 3, 8 };
		default: return null;
		}
	}
	
	/// <summary>
	/// Random root note 0–11, since the int upper bound of Range is exclusive. It uses the same
	/// interval rule as GetNotesToPlay, so passing the result there gives the same root interval.
	/// </summary>
	public static IntervalNote GetRandomFirstChordNote(ChordName chordName)
	{
		 IntervalNote ret = new IntervalNote();
		ret.note = UnityEngine.Random.Range (0, 12);
		if(ret.note >= Interval0ToStartAtNote(chordName))
			ret.interval = 0;
		else
			ret.interval = 1;
		
		return ret;
	}
	
	/// <summary>
	/// Roots at or above this note go in interval 0 and lower ones in interval 1. 12 puts every
	/// root in interval 1, and 0 puts every root in interval 0. Example: MAJOR7 has 9, so root 10
	/// goes in interval 0 and the steps give notes 2, 5 and 9 in interval 1.
	/// </summary>
	public static int Interval0ToStartAtNote(ChordName chordName)
	{
		switch (chordName)
		{
		case ChordName.MAJOR: return 12;
		case ChordName.MAJOR6: return 12;
		case ChordName.MAJOR7: return 9;
		case ChordName.MAJOR69: return 0;
		case ChordName.MAJOR7b5: return 12;
		case ChordName.MAJOR9: return 0;
		case ChordName.MAJOR9h11: return 0;
		case ChordName.MAJOR11: return 7;
		case ChordName.MAJOR13: return 0;
		case ChordName.MAJOR13h11: return 0;
		case ChordName.SUS2: return 12;
		case ChordName.SUS4: return 12;
		case ChordName.AUGMENTED: return 12;
		case ChordName.AUGMENTED7: return 12;
		case ChordName.MINOR: return 12;
		case ChordName.MINOR6: return 9;
		case ChordName.MINOR7: return 9;
		case ChordName.MINOR69: return 0;
		case ChordName.MINOR7b5: return 12;
		case ChordName.MINMAJ7: return 9;
		case ChordName.MINMAJ11: return 7;
		case ChordName.MINMAJ13: return 0;
		case ChordName.MINOR9: return 0;
		case ChordName.MINOR11: return 7;
		case ChordName.MINOR13: return 0;
		case ChordName.DIMINISHED: return 12;
		case ChordName.DIMINISHED7: return 12;
		case ChordName.DOMINANT7: return 12;
		case ChordName.DOMINANT7SUS4: return 12;
		case ChordName.DOMINANT7b5: return 12;
		case ChordName.DOMINANT7h5: return 12;
		case ChordName.DOMINANT7b9: return 11;
		case ChordName.DOMINANT7h9: return 9;
		case ChordName.DOMINANT7h5b9: return 12;
		case ChordName.DOMINANT7h5h9: return 12;
		case ChordName.DOMINANT9b5: return 10;
		case ChordName.DOMINANT9h5: return 10;
		case ChordName.DOMINANT11b9: return 9;
		case ChordName.DOMINANT13h11: return 9;
		case ChordName.DOMINANT13b9: return 9;
		default: return 0;
		}
	}
	
	/// <summary>
	/// Only MAJOR, MINOR and DOMINANT7 are free; every other value, TOTAL and NULL included, counts
	/// as premium.
	/// </summary>
	public static bool IsChordPremium (Chords.ChordName chord)
	{
		if (chord == Chords.ChordName.MAJOR || chord == Chords.ChordName.MINOR || chord == Chords.ChordName.DOMINANT7)
			return false;
		
		return true;
	}
}
