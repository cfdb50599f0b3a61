/// <summary>
/// A note (0 to 11) in an interval, the octave that selects an entry of AudioManager's clips.
/// </summary>
[System.Serializable]
public struct IntervalNote
{
	public int interval;
	public int note;
}
