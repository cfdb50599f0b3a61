/// <summary>
/// Names the game's four modes, in the order of the bottom menu buttons.
/// </summary>
public enum ProgramModes
{
	Notes,
	Intervals,
	Chords,
	Scales
}
