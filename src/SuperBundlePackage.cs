/// <summary>
/// A bundle of coins and diamonds sold in the shop while it is active.
/// </summary>
public class SuperBundlePackage
{
	public string title;
	public int coins;
	public int diamonds;
	public bool active;
}
