/// <summary>
/// One step of the tutorial, with the pop-ups over which its pointer stays visible.
/// </summary>
public class TutorialStep
{
	public StepTag tag;
	public SimpleUI.UIElement.UIElementType[] pointerVisibleOnPopups;
}
