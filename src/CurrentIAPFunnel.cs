/// <summary>
/// The IAP funnel the player is in, so the shop can report the step of the funnel that brought
/// the player there.
/// </summary>
public enum CurrentIAPFunnel
{
	VGP,
	MissingResources,
	MissingDiamonds
}
