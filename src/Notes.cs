/// <summary>
/// The twelve notes in semitone order, so a note's value is its semitone above C.
/// </summary>
public enum Notes
{
	C, Cs, D, Ds, E, F, Fs, G, Gs, A, As, B
}
