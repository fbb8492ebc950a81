/// <summary>
/// One step of the tutorial.
/// </summary>
public class TutorialStep
{
	public StepTag tag;
}
