/// <summary>
/// Questioning until an option is picked; Answer_Revealed lets Play ask anew.
/// </summary>
public enum ProgramState
{
	Questioning,
	Answer_Revealed
}
