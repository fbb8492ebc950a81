/// <summary>
/// The reward of a daily quest day.
/// </summary>
public class RewardPackage
{
	public int DayCorespondingToRewardPackage;
	public int PackageRewardQuality;
}
