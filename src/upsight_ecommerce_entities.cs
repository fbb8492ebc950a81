/// <summary>
/// Enumerations for Upsight reporting: building and currency actions, milestones, funnel steps,
/// economy sources and social actions.
/// </summary>
public enum UpsightBuildingAction
{
    Build,
    Stored,
    Restored
}

public enum UpsightCurrencyAction
{
    Spend,
    Earn
}

public enum UpsightCurrencyType
{
    None,
    Soft,
    Hard,
	/// <summary>
	/// Mixed comes after None, Soft and Hard.
	/// </summary>
	Mixed
}

/// <summary>
/// Values count up from 0 in declaration order, so inserting a member shifts the numbers of the
/// members after it.
/// </summary>
public enum UpsightMilestone
{
	Test,
	RewardedAdBillboard,
	GameLoaded,
	GameReloaded,
	IAPShopOpen,
	MissingPopUpClosed,
	TimedOffer,
	StarterPack
}

public enum UpsightFunnelStepBillboardAd
{
}

public enum UpsightFunnelStepBoosters
{
}

public enum UpsightFunnelStepVip
{
}

public enum UpsightFunnelStepIAPPopUp
{
}

public enum UpsightFunnelStepIAPMissingResources
{
	OpenIAPPopUp
}

public enum UpsightFunnelStepIAPMissingDiamonds
{
	OpenIAPPopUp
}

public enum UpsightFunnelStepIAPVGP
{
	VGPOpen
}

public enum UpsightEconomySource
{
	UpsightBillboardReward,
	IAP,
	TestModeIAP,
	PharmacyItemPurchased,
	PharmacyBuy,
	PharmacyRefund
}

public enum UpsightMedicineSource
{
}

public enum UpsightSocialAction
{
	VisitFromPharmacy,
	VisitFromFriends,
	VisitFromFollowers,
	VisitFromFollowing,
	VisitFromDummies,
	VisitFromHelpPlantation,
	VisitFromHelpEpidemy,
	HelpRequestPlantation,
	HelpRequestEpidemy,
	HelpGivenPlantation,
	HelpGivenEpidemy,
	FacebookConnect,
	FacebookDisconnect,
	GameCenterConnect,
	GameCenterDisconnect,
	GooglePlayConnect,
	GooglePlayDisconnect
}
