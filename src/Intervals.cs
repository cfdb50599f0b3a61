[System.Serializable]
public class Intervals {
	
	/// <summary>
	/// The intervals in rising order. Settings toggle i maps to value i, and each name is part of
	/// a saved settings key ("IntervalSetting-" plus the name).
	/// </summary>
	public enum IntervalName {
		MINOR_SECOND,
		MAJOR_SECOND,
		MINOR_THIRD,
		MAJOR_THIRD,
		PERFECT_FOURTH,
		TRITONE,
		PERFECT_FIFTH,
		MINOR_SIXTH,
		MAJOR_SIXTH,
		MINOR_SEVENTH,
		MAJOR_SEVENTH,
		OCTAVE
	}
	
	/// <summary>
	/// Only these three intervals are free.
	/// </summary>
	public static bool IsIntervalPremium(IntervalName interval)
	{
		if(interval == IntervalName.MAJOR_THIRD || interval == IntervalName.PERFECT_FIFTH || interval == IntervalName.OCTAVE)
		{
			return false;
		}
		
		return true;
	}
}
