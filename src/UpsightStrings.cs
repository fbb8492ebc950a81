/*
 * Holds the string names used in Upsight reports: milestones, offer types, funnel tags, custom UI
 * events, economy, social, user attributes, rewards, bug tags and loading events. Entries that
 * contain {0} or {1} are composite format strings and need one argument per placeholder. Event
 * names form dotted hierarchies, such as economy.spend.coin beside economy.earn.coin.
 */
using UnityEngine;

public static class UpsightStrings {

	// ANDROID
	#region private tokens

	private const string ANDROID_TOKEN_DEV = "YOUR_ANDROID_DEV_TOKEN";

	/// <summary>
	/// Development and production values are separate constants for each platform. Being private
	/// const, they can only be read by code inside this class.
	/// </summary>
	private const string ANDROID_TOKEN_PROD = "YOUR_ANDROID_PROD_TOKEN";

	#endregion

	#region public keys

	private const string ANDROID_PUBLIC_KEY_DEV = "YOUR_ANDROID_DEV_PUBLIC_KEY";
	
	private const string ANDROID_PUBLIC_KEY_PROD = "YOUR_ANDROID_PROD_PUBLIC_KEY";

	#endregion

	// IOS
	#region private tokens

	private const string IOS_TOKEN_DEV = "YOUR_IOS_DEV_TOKEN";

	private const string IOS_TOKEN_PROD = "YOUR_IOS_PROD_TOKEN";

	#endregion

	#region public keys

	private const string IOS_PUBLIC_KEY_DEV = "YOUR_IOS_DEV_PUBLIC_KEY";
	
	private const string IOS_PUBLIC_KEY_PROD = "YOUR_IOS_PROD_PUBLIC_KEY";

	#endregion

	#region gcm

	/// <summary>
	/// Sender identifier for Google Cloud Messaging push registration, kept private like the
	/// tokens.
	/// </summary>
	private const string GCM = "YOUR_GCM_SENDER_ID";

	#endregion

	// MILESTONES

	#region milestones

	public static readonly string MilestoneTest = "test";
	/// <summary>
	/// UpsightMilestone has a member named after each milestone here. It also has
	/// MissingPopUpClosed, TimedOffer and StarterPack, whose names match the offer type strings
	/// below.
	/// </summary>
	public static readonly string MilestoneGameLoaded = "game_loaded";
	public static readonly string MilestoneGameReloaded = "game_reloaded";

	public static readonly string MilestoneRewardedBillboard = "rewarded_ad_billboard";

	public static readonly string MilestoneIAPShopOpen = "iap_shop_open";

	#endregion

	// FUNNEL

	#region funnel.iap_types

	public static readonly string MissingPopUpClosed = "missing_resources_closed";
	/// <summary>
	/// Offer type names. StarterPack and TimedOffer share their wording with UpsightMilestone
	/// members.
	/// </summary>
	public static readonly string TimedOffer = "timed_offer";
	public static readonly string StarterPack = "starter_pack";

	#endregion

	#region funnel.tags

	/// <summary>
	/// Each funnel tag takes two arguments. For example, string.Format(FunnelLevel, "a", "b") gives
	/// "funnel.level.a.b".
	/// </summary>
	public static readonly string FunnelLevel = "funnel.level.{0}.{1}";
	public static readonly string FunnelBoosters = "funnel.boosters.{0}.{1}";
	public static readonly string FunnelVip = "funnel.vip.{0}.{1}";

	public static readonly string FunnelBillboardAd = "funnel.billboard_ad.{0}.{1}";
	public static readonly string FunnelTutorial = "funnel.tutorial.{0}.{1}";

	public static readonly string FunnelIAPPopUp = "funnel.iap_popup.{0}.{1}";
	public static readonly string FunnelIAPMissingResources = "funnel.iap_missing_resources.{0}.{1}";
	public static readonly string FunnelIAPMissingDiamonds = "funnel.iap_missing_diamonds.{0}.{1}";
	/// <summary>
	/// Shares its name with UpsightFunnelStepIAPVGP, whose VGPOpen step is reported when the
	/// starter pack or timed offer billboard opens.
	/// </summary>
	public static readonly string FunnelIAPVGP = "funnel.iap_vgp.{0}.{1}";

	#endregion

	// CUSTOMS

	#region custom.ui

	public static readonly string CustomUI = "ui.{0}.{1}";
	/// <summary>
	/// CustomUI takes two arguments and CustomLevelUp takes one, so string.Format(CustomLevelUp, 7)
	/// gives "levelup.7".
	/// </summary>
	public static readonly string CustomLevelUp = "levelup.{0}";

	/// <summary>
	/// One name for each UpsightBuildingAction member: Build, Stored and Restored.
	/// </summary>
	public static readonly string CustomItemBuild = "ui.building_build";
	public static readonly string CustomItemStored = "ui.building_stored";
	public static readonly string CustomItemRestored = "ui.building_restored";
    public static readonly string CustomIAPStoreOpen = "ui.store.open";
    public static readonly string CustomIAPStoreExit = "ui.store.exit";

	/// <summary>
	/// Holds the same text as MilestoneGameLoaded. The two are separate fields, so changing one
	/// leaves the other as it is.
	/// </summary>
	public static readonly string CustomGameLoaded = "game_loaded";
	public static readonly string CustomStarterPack = "starter_pack_purchased";
	public static readonly string CustomLoadTime = "load_time";

	#endregion

	#region Economy

	/// <summary>
	/// Currency keys come in spend/earn pairs, matching UpsightCurrencyAction. Experience has only
	/// an earn key.
	/// </summary>
	public static readonly string EconomyIAP = "economy.iap";
	public static readonly string EconomyIAPFirstPurchase = "economy.iap.1st_purchase";

	public static readonly string EconomyDiamondSpend = "economy.spend.diamond";
	public static readonly string EconomyDiamondEarn = "economy.earn.diamond";

	public static readonly string EconomyCoinSpend = "economy.spend.coin";
	public static readonly string EconomyCoinEarn = "economy.earn.coin";

	public static readonly string EconomyMedicineSpend = "economy.spend.medicine";
	public static readonly string EconomyMedicineEarn = "economy.earn.medicine";

	public static readonly string EconomyPositiveEnergySpend = "economy.spend.positiveenergy";
	public static readonly string EconomyPositiveEnergyEarn = "economy.earn.positiveenergy";

	public static readonly string EconomyExpEarn = "economy.earn.exp";

	public static readonly string EconomyBoosterSpend = "economy.spend.booster";
	public static readonly string EconomyBoosterEarn = "economy.earn.booster";

	public static readonly string EconomyStorageUpgraded = "economy.storage_upgraded";
	public static readonly string EconomyTankUpgraded = "economy.tank_upgraded";
	public static readonly string EconomyPanaceaUpgraded = "economy.panacea_upgraded";

	public static readonly string EconomyTreasureFound = "economy.treasure_found";

	public static readonly string EconomyBubbleBoyOpen = "economy.bubbleboy.open";
	public static readonly string EconomyBubbleBoyGameStarted = "economy.bubbleboy.game_started";
	public static readonly string EconomyBubbleBoyPopMore = "economy.bubbleboy.pop_more";
	public static readonly string EconomyBubbleBoyRefund = "economy.bubbleboy.refund";

	/// <summary>
	/// Daily quest events are grouped under the economy.dq prefix: task, quest, week and reward.
	/// </summary>
	public static readonly string EconomyDailyTaskCompleted = "economy.dq.task_completed";
	public static readonly string EconomyDailyTaskFailed = "economy.dq.task_failed";
	public static readonly string EconomyDailyQuestFinished = "economy.dq.quest_finished";
	public static readonly string EconomyDailyWeekFinished = "economy.dq.week_finished";
	public static readonly string EconomyDailyQuestRewardOpened = "economy.dq.reward_opened";

	/// <summary>
	/// These names begin with Custom, but their values sit under the economy prefix.
	/// </summary>
	public static readonly string CustomPatientCured = "economy.patient_cured";
	public static readonly string CustomPatientDismissed = "economy.patient_dismissed";

	#endregion

	#region social

	// FROM WHERE
	public static readonly string SocialVisitFromPharmacy = "social.visit.pharmacy";
	/// <summary>
	/// Each social key here and below has an UpsightSocialAction member with the same name minus
	/// the Social prefix, 17 in all.
	/// </summary>
	public static readonly string SocialVisitFromFriends = "social.visit.friends";
	public static readonly string SocialVisitFromFollowers = "social.visit.followers";
	public static readonly string SocialVisitFromFollowing = "social.visit.following";
	public static readonly string SocialVisitFromDummies = "social.visit.dummies";
	public static readonly string SocialVisitFromHelpPlantation = "social.visit.help_plantation";
	public static readonly string SocialVisitFromHelpEpidemy = "social.visit.help_epidemy";

	/// <summary>
	/// Help events are split into requests and help given, each for plantation and epidemy.
	/// </summary>
	public static readonly string SocialHelpRequestPlantation = "social.help.request.plantation";
	public static readonly string SocialHelpRequestEpidemy = "social.help.request.epidemy";
	public static readonly string SocialHelpGivenPlantation = "social.help.given.plantation";
	public static readonly string SocialHelpGivenEpidemy = "social.help.given.epidemy";

	// CONNECTIONS
	public static readonly string SocialFacebookConnect = "social.facebook_connect";
	public static readonly string SocialFacebookDisconnect = "social.facebook_disconnect";
	public static readonly string SocialGameCenterConnect = "social.gamecenter_connect";
	public static readonly string SocialGameCenterDisconnect = "social.gamecenter_disconnect";
	public static readonly string SocialGooglePlayConnect = "social.googleplay_connect";
	public static readonly string SocialGooglePlayDisconnect = "social.googleplay_disconnect";

	#endregion

	#region custom.user_attributes

	/// <summary>
	/// Attribute names are plain keys without the dotted prefixes used by the event names.
	/// </summary>
	public static readonly string UserAttributeFacebookConnected = "facebook_connected";
	public static readonly string UserAttributeFacebookId = "facebook_id";
	public static readonly string UserAttributeFacebookEmail = "facebook_email";

	/// <summary>
	/// Soft and hard currency match the Soft and Hard members of UpsightCurrencyType.
	/// </summary>
	public static readonly string UserAttributeSoftCurrency = "soft_currency";
	public static readonly string UserAttributeHardCurrency = "hard_currency";

	public static readonly string UserAttributePlayerLevel = "player_level";
	public static readonly string UserAttributeHospitalName = "hospital_name";

    public static readonly string UserAttributeCognitoID = "cognito_id";

    public static readonly string UserAttributeNTT = "is_ntt";

	#endregion

	#region custom.rewards

	public static readonly string RewardCoin = "coin";
	public static readonly string RewardDiamond = "diamond";

	/// <summary>
	/// Billboard ad rewards have separate names for the general reward and the diamond reward.
	/// </summary>
	public static readonly string RewardAdBillboard = "reward_ad_billboard";
	public static readonly string RewardAdBillboardDiamond = "reward_ad_billboard_diamond";

	#endregion

	#region bug

	/// <summary>
	/// Bug tags sit under the bug prefix. Save loading problems are grouped further under
	/// bug.loading.
	/// </summary>
	public static readonly string BugPlantation = "bug.plantation";

	public static readonly string BugHospitalReset = "bug.hospital_reset";
	public static readonly string BugHospitalResetFailed = "bug.hospital_reset_failed";
	public static readonly string BugHospitalLevelZero = "bug.level_zero";

	public static readonly string BugSaveVersion = "bug.loading.version";
	public static readonly string BugSaveCloud = "bug.loading.save.cloud";
	public static readonly string BugSaveCached = "bug.loading.save.cached";

	#endregion

	#region game_loading

	/// <summary>
	/// Takes one argument: string.Format(CustomLoading, "x") gives "loading.x".
	/// </summary>
	public static readonly string CustomLoading = "loading.{0}";

	#endregion
}
