using UnityEngine;

/// <summary>
/// Rewarded ads: what each kind pays and whether the ad service has one to show.
/// </summary>
public class AdsController : MonoBehaviour
{
	public enum AdType
	{
		rewarded_ad_coins
	}

	public static AdsController instance;

	/// <summary>
	/// Indexed by AdType.
	/// </summary>
	public int[] rewardAmounts = { 100 };

	void Awake()
	{
		instance = this;
	}

	public int GetRewardAmount(AdType adType)
	{
		return rewardAmounts[(int)adType];
	}

	public bool IsAdAvailable(AdType adType)
	{
		return UnityAdsController.instance.IsRewardedVideoAvailable();
	}
}
