/*
 * Keeps one UnityAdsController in a static instance and exposes an ads interface in which rewarded
 * videos are never reported available and showing one has no effect.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using SimpleUI;
using Nightingale;
using UnityEngine.UI;
using DG.Tweening;
using Cloudinary;
using DynamoDBGalroren;
using Amazon.DynamoDBv2.DocumentModel;
using static ResourcesHolder;
using Amazon.CognitoIdentity;
using Amazon.DynamoDBv2;
using Stores;
using Amazon;
using I2.Loc;

public class UnityAdsController : MonoBehaviour
{
	public static UnityAdsController instance;
	private AdsController.AdType lastAdType;
	
	private string androidGameId    = "YOUR_UNITY_ADS_GAME_ID";
	private string zoneId           = "rewardedVideo";
	
	#region Monobehaviour
	/// <summary>
	/// The first instance is kept; any later one destroys its own GameObject and returns before it
	/// can replace instance.
	/// </summary>
	private void Awake()
	{
		if ( instance != null ) 
		{
			Destroy( this.gameObject );
			return;
		}

		instance = this;
	}

	#endregion 

	public void Initialize()
	{
	}

	public bool IsRewardedVideoAvailable()
	{
		return false;
	}

	public void ShowRewardedVideo( AdsController.AdType adType )
	{
	}
}
