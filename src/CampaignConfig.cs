/// <summary>
/// Switches the running campaign sets for the game.
/// </summary>
public static class CampaignConfig
{
	public static bool hintSystemEnabled = true;
}
