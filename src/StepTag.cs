/// <summary>
/// Tags of tutorial steps.
/// </summary>
public enum StepTag
{
	FreePlay
}
