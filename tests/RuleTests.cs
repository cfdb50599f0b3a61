/*
 * Checks that chord and scale lookups turn a root (an interval index plus a note from 0 to 11)
 * into note lists. Each list is spelled as one string, so a whole sequence is compared in one
 * assertion. Test parallelization is turned off for the whole assembly because the settings tests
 * share static game state.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	/// <summary>
	/// Writes each note as interval, dash, note, separated by spaces. For example, note 4 in
	/// interval 1 becomes "1-4".
	/// </summary>
	static string Spell(IntervalNote[] notes) { return string.Join(" ", notes.Select(n => n.interval + "-" + n.note)); }

	static IntervalNote Root(int interval, int note) { return new IntervalNote { interval = interval, note = note }; }

	[Fact]
	public void ChordRootsStartInTheIntervalTheirThresholdGivesAndWrapUpward()
	{
		// MAJOR's threshold is 12, so root 0 starts one interval up.
		Assert.Equal("1-0 1-4 1-7 2-0", Spell(Chords.GetNotesToPlay(Root(5, 0), Chords.ChordName.MAJOR)));
		// MAJOR7's threshold is 9: root 9 stays in interval 0, and 9 + 4 wraps to note 1 one interval up.
		Assert.Equal("0-9 1-1 1-4 1-8", Spell(Chords.GetNotesToPlay(Root(5, 9), Chords.ChordName.MAJOR7)));
		// An unknown chord gives null, not an empty array.
		Assert.Null(Chords.GetNotesToPlay(Root(0, 0), Chords.ChordName.NULL));
	}

	[Fact]
	public void ScalesRunUpAndBackDownOrRiseOnlyWrappingAtTwelve()
	{
		// From note 11, the major scale's first whole step gives 13, which wraps to "1-1". The
		// scale climbs seven steps and then retraces them, so it lists 15 notes.
		Assert.Equal("0-11 1-1 1-3 1-4 1-6 1-8 1-10 1-11 1-10 1-8 1-6 1-4 1-3 1-1 0-11",
			Spell(Scales.GetNotesToPlay(Root(0, 11), Scales.ScaleName.MAJOR_IONIAN, true)));
		// With false, the scale only rises: steps of 3, 2, 2, 3 and 2 end on "2-0".
		Assert.Equal("1-0 1-3 1-5 1-7 1-10 2-0", Spell(Scales.GetNotesToPlay(Root(1, 0), Scales.ScaleName.MINOR_PENTATONIC, false)));
	}

	[Fact]
	public void MajorNinthDiffersFromSixNineAndHalfDiminishedEndsOnAMinorSeventh()
	{
		Assert.NotEqual(Spell(Chords.GetNotesToPlay(Root(0, 0), Chords.ChordName.MAJOR69)), Spell(Chords.GetNotesToPlay(Root(0, 0), Chords.ChordName.MAJOR9)));
		Assert.Equal("0-0 0-4 0-7 0-11 1-2", Spell(Chords.GetNotesToPlay(Root(0, 0), Chords.ChordName.MAJOR9)));
		IntervalNote[] halfDiminished = Chords.GetNotesToPlay(Root(0, 0), Chords.ChordName.MINOR7b5);
		IntervalNote last = halfDiminished[halfDiminished.Length - 1];
		// Measures the span in semitones as the interval difference times 12 plus the note
		// difference. The expected 10 is a minor seventh.
		Assert.Equal(10, (last.interval - halfDiminished[0].interval) * 12 + last.note - halfDiminished[0].note);
	}
}
