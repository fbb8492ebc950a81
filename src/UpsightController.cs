/*
 * Wraps the Upsight analytics, billboard and push plugin in one persistent MonoBehaviour that
 * other code reaches through the static instance. Awake keeps only the first copy, initialises the
 * plugin and keeps it across scene loads, and Start registers for push and sends the NTT
 * attribute. Milestone methods turn a UpsightMilestone value into a scope string, which is then
 * used to prepare, check, record or destroy a billboard. The funnel, economy and custom methods
 * read game state into a parameter dictionary and record named events. Rewards queue in
 * pendingRewards through AddPendingReward, and GrantPendingRewards later adds each one to
 * GameState and plays a gift particle for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System.Linq;

public class UpsightController : MonoBehaviour {
	
	/// <summary>
	/// Set by the first Awake. Any later copy finds it non-null and destroys its own GameObject, so
	/// every caller reaches the same controller.
	/// </summary>
	public static UpsightController instance;
	public static CurrentIAPFunnel currentIAPFunnel;
	public static int IapPopUpCounter;
	
	public static bool GameLoadedShown = false;

	public UpsightTimedOffer timedOffer;
	
	/// <summary>
	/// CheckContentAvailability calls CheckForStarterPack on this reference, so it must be assigned
	/// before that method runs.
	/// </summary>
	public UpsightStarterPack starterPack;
	
	/// <summary>
	/// Rewards waiting to be granted. It can be null until the first AddPendingReward, and
	/// GrantPendingRewards empties it after each pass.
	/// </summary>
	public List<UpsightReward> pendingRewards;
	
	/// <summary>
	/// Becomes true only after a Facebook email lookup succeeds, which makes later
	/// UpdateFacebookEmailAttribute calls return early. It lives on this instance only and is not
	/// saved.
	/// </summary>
	private bool emailSet = false;
	
	/// <summary>
	/// Singleton guard. The first instance calls Upsight.init once and marks its GameObject
	/// DontDestroyOnLoad. Any other instance destroys its whole GameObject, so the plugin is never
	/// initialised twice.
	/// </summary>
	private void Awake() {
		if (instance == null) {
			instance = this;
			Upsight.init();
			Debug.Log("Upsight plugin version: " + Upsight.getPluginVersion());
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Awake has already initialised the plugin on this instance, so push registration and the NTT
	/// attribute go to an initialised Upsight.
	/// </summary>
	private void Start() {
		RegisterForPush();
		UpdateNttAttribute();
	}
	
	/// <summary>
	/// For each listed milestone, the milestone event is recorded only when no billboard content is
	/// ready for its scope. A milestone whose content is already ready is skipped here.
	/// RewardedAdBillboard is checked only when GameState exists and actualLevel is 5 or more, so a
	/// player at level 4 never reaches that check.
	/// </summary>
	public void CheckContentAvailability() {		
		starterPack.CheckForStarterPack();
		
		if (!IsContentReadyForMilestone(UpsightMilestone.GameReloaded)) ReportMilestone(UpsightMilestone.GameReloaded);
		if (!IsContentReadyForMilestone(UpsightMilestone.IAPShopOpen)) ReportMilestone(UpsightMilestone.IAPShopOpen);
		if (GameState.Get() != null && GameState.Get().actualLevel >= 5 && !IsContentReadyForMilestone(UpsightMilestone.RewardedAdBillboard)) ReportMilestone(UpsightMilestone.RewardedAdBillboard);
		if (!IsContentReadyForMilestone(UpsightMilestone.MissingPopUpClosed)) ReportMilestone(UpsightMilestone.MissingPopUpClosed);
		if (!IsContentReadyForMilestone(UpsightMilestone.TimedOffer)) ReportMilestone(UpsightMilestone.TimedOffer);
	}
	
	public void RegisterForPush()
	{
		Debug.Log ("RegisterForPush");
		Upsight.registerForPushNotifications();
	}
	
	public void UnregisterForPush()
	{
		Debug.Log ("UnregisterForPush");
		Upsight.unregisterForPushNotifications();
	}
	
	/// <summary>
	/// A delay of zero or less prepares the billboard at once. A positive delay runs
	/// DelayedBillboard as a coroutine on this object, so the preparation never happens if the
	/// GameObject is deactivated or destroyed before the wait ends.
	/// </summary>
	public void PrepareBillboard(UpsightMilestone milestone, float delay = 0f) {
		if (delay <= 0) Upsight.prepareBillboard(GetScopeForMilestone(milestone));
		else StartCoroutine(DelayedBillboard(milestone, delay));
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the delay stretches, or stops entirely, with
	/// Time.timeScale.
	/// </summary>
	IEnumerator DelayedBillboard(UpsightMilestone milestone, float delay) {
		yield return new WaitForSeconds(delay);
		Upsight.prepareBillboard(GetScopeForMilestone(milestone));
	}
	
	/// <summary>
	/// Records the milestone under its scope string from GetScopeForMilestone and sends no extra
	/// parameters.
	/// </summary>
	public void ReportMilestone(UpsightMilestone milestone) {
		Upsight.recordMilestoneEvent(GetScopeForMilestone(milestone), null);
	}
	
	public bool IsContentReadyForMilestone(UpsightMilestone milestone) {
		return Upsight.isContentReadyForBillboardWithScope(GetScopeForMilestone(milestone));
	}
	
	private void DestroyBillboard(UpsightMilestone milestone) {
		Upsight.destroyBillboard(GetScopeForMilestone(milestone));
	}

	/// <summary>
	/// Used by every billboard and milestone method. An unhandled enum value logs an error and
	/// returns string.Empty, and the callers pass that empty scope on to the plugin rather than
	/// stopping.
	/// </summary>
	private string GetScopeForMilestone(UpsightMilestone milestone)
	{
		string milestoneScopeStr = string.Empty;
		
		switch (milestone)
		{
		case UpsightMilestone.Test:						milestoneScopeStr = UpsightStrings.MilestoneTest; break;
		case UpsightMilestone.RewardedAdBillboard:		milestoneScopeStr = UpsightStrings.MilestoneRewardedBillboard; break;
		case UpsightMilestone.GameLoaded:				milestoneScopeStr = UpsightStrings.MilestoneGameLoaded; break;
		case UpsightMilestone.GameReloaded:				milestoneScopeStr = UpsightStrings.MilestoneGameReloaded; break;
		case UpsightMilestone.IAPShopOpen:				milestoneScopeStr = UpsightStrings.MilestoneIAPShopOpen; break;
		case UpsightMilestone.MissingPopUpClosed:		milestoneScopeStr = UpsightStrings.MissingPopUpClosed; break;
		case UpsightMilestone.TimedOffer: 				milestoneScopeStr = UpsightStrings.TimedOffer; break;
		case UpsightMilestone.StarterPack: 				milestoneScopeStr = UpsightStrings.StarterPack; break;
		default: Debug.LogError("MILESTONE NOT IMPLEMENTED"); break;
		}
		
		return milestoneScopeStr;
	}
	
	//FUNNEL
	public void ReportFunnelLevelUp(int level) {
		// The level fills both format arguments. For level 7, both slots receive 7.
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelLevel, level, level), null);
	}
	
	/// <summary>
	/// The numeric step ID and the name of the StepTag enum value fill the two format arguments.
	/// </summary>
	public void ReportFunnelTutorialStepComplete(int stepID, StepTag stepTag) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelTutorial, stepID, stepTag), null);
	}
	
	/// <summary>
	/// Step numbers are 1-based: the enum's underlying value plus one, followed by the member name.
	/// A member with value 0 is reported as step 1. Reordering or renumbering the enum changes
	/// every reported step number.
	/// </summary>
	public void ReportFunnelBillboardAd(UpsightFunnelStepBillboardAd step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelBillboardAd, (int)step + 1, step.ToString()), null);
	}
	
	/// <summary>
	/// Same 1-based numbering as ReportFunnelBillboardAd, using the boosters funnel format.
	/// </summary>
	public void ReportFunnelBooster(UpsightFunnelStepBoosters step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelBoosters, (int)step + 1, step.ToString()), null);
	}
	
	/// <summary>
	/// Same 1-based numbering, using the VIP funnel format.
	/// </summary>
	public void ReportFunnelVip(UpsightFunnelStepVip step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelVip, (int)step + 1, step.ToString()), null);
	}
	
	/// <summary>
	/// Same 1-based numbering, using the IAP pop-up funnel format.
	/// </summary>
	public void ReportFunnelIAPPopUp(UpsightFunnelStepIAPPopUp step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelIAPPopUp, (int)step + 1, step.ToString()), null);
	}
	
	/// <summary>
	/// Same 1-based numbering, using the missing-resources funnel format.
	/// </summary>
	public void ReportFunnelIAPMissingResources(UpsightFunnelStepIAPMissingResources step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelIAPMissingResources, (int)step + 1, step.ToString()), null);
	}
	
	/// <summary>
	/// Same 1-based numbering, using the missing-diamonds funnel format.
	/// </summary>
	public void ReportFunnelIAPMissingDiamonds(UpsightFunnelStepIAPMissingDiamonds step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelIAPMissingDiamonds, (int)step + 1, step.ToString()), null);
	}
	
	
	/// <summary>
	/// Same 1-based numbering, using the VGP funnel format.
	/// </summary>
	public void ReportFunnelIAPVGP(UpsightFunnelStepIAPVGP step) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.FunnelIAPVGP, (int)step + 1, step.ToString()), null);
	}	
	
	//ECONOMY
	public void ReportIAP(UnityEngine.Purchasing.Product product, UpsightCurrencyType type) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("value", product.metadata.localizedPriceString);
		customParams.Add("currency", type.ToString());
		customParams.Add("level", GameState.Get().actualLevel);
		customParams.Add("sku", product.definition.id);
		
		if (GameState.Get().IAPPurchasesCount == 1) Upsight.recordCustomEvent(UpsightStrings.EconomyIAPFirstPurchase, customParams);
		
		Upsight.recordCustomEvent(UpsightStrings.EconomyIAP, customParams);
	}
	
	/// <summary>
	/// Chooses one event from the resource type and the direction. Amount is sent as a string and
	/// source as the enum value. Exp records an earn event whatever the action is. A ResourceType
	/// without a case records nothing. The default action is Spend.
	/// </summary>
	public void ReportCurrencyUsage(ResourceType type, UpsightEconomySource source, int amount, UpsightCurrencyAction action = UpsightCurrencyAction.Spend) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		
		switch (type)
		{
		case ResourceType.Coin:
			if (action == UpsightCurrencyAction.Spend) {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				Upsight.recordCustomEvent(UpsightStrings.EconomyCoinSpend, customParams);
			} else {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				Upsight.recordCustomEvent(UpsightStrings.EconomyCoinEarn, customParams);
			}
			break;
		case ResourceType.Diamonds:
			if (action == UpsightCurrencyAction.Spend) {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				// Sends the current IAPController.diamondsJustPurchased flag and then clears it.
				// Only the first diamond spend recorded while the flag is set is marked true;
				// later spends send false until the flag is set again.
				customParams.Add("first_after_iap", IAPController.diamondsJustPurchased);
				Upsight.recordCustomEvent(UpsightStrings.EconomyDiamondSpend, customParams);
				IAPController.diamondsJustPurchased = false;
			} else {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				Upsight.recordCustomEvent(UpsightStrings.EconomyDiamondEarn, customParams);
			}
			break;
		case ResourceType.PositiveEnergy:
			if (action == UpsightCurrencyAction.Spend) {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				Upsight.recordCustomEvent(UpsightStrings.EconomyPositiveEnergySpend, customParams);
			} else {
				customParams.Add("amount", amount.ToString());
				customParams.Add("source", source);
				Upsight.recordCustomEvent(UpsightStrings.EconomyPositiveEnergyEarn, customParams);
			}
			break;
		case ResourceType.Exp:
			customParams.Add("amount", amount.ToString());
			customParams.Add("source", source);
			Upsight.recordCustomEvent(UpsightStrings.EconomyExpEarn, customParams);
			break;
		}
	}
	
	/// <summary>
	/// Both directions share one dictionary. Any action other than Spend is recorded as an earn.
	/// </summary>
	public void ReportMedicineUsage(MedicineType medicineType, int medicineIndex, int amount, UpsightCurrencyAction action, UpsightMedicineSource source) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("medicine_type", medicineType);
		customParams.Add("medicine_index", medicineIndex.ToString());
		customParams.Add("amount", amount.ToString());
		customParams.Add("source", source);

		if (action == UpsightCurrencyAction.Spend) {
			Upsight.recordCustomEvent(UpsightStrings.EconomyMedicineSpend, customParams);
		} else {
			Upsight.recordCustomEvent(UpsightStrings.EconomyMedicineEarn, customParams);
		}
	}
	
	public void ReportBoosterSpent(int boosterID) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("id", boosterID.ToString());
		Upsight.recordCustomEvent(UpsightStrings.EconomyBoosterSpend, customParams);
	}
	
	public void ReportBoosterEarned(int boosterID) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("id", boosterID.ToString());
		Upsight.recordCustomEvent(UpsightStrings.EconomyBoosterEarn, customParams);
	}
	
	/// <summary>
	/// isFree comes from a fee of exactly zero. The fee itself goes out as an int, unlike the
	/// string amounts in ReportCurrencyUsage.
	/// </summary>
	public void ReportBubbleBoyOpened(int entryFee) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("isFree", entryFee == 0);
		customParams.Add("entryFee", entryFee);
		Upsight.recordCustomEvent(UpsightStrings.EconomyBubbleBoyOpen, customParams);
	}

	public void ReportBubbleBoyGameStarted(int entryFee) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
        customParams.Add("isFree", entryFee == 0);
        customParams.Add("entryFee", entryFee);
		Upsight.recordCustomEvent(UpsightStrings.EconomyBubbleBoyGameStarted, customParams);
	}
	
	public void ReportBubbleBoyRefund(int refundCoinsAmount) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("refundCoinsAmount", refundCoinsAmount);
		Upsight.recordCustomEvent(UpsightStrings.EconomyBubbleBoyRefund, customParams);
	}
	
	public void ReportBubbleBoyPopMore(int index, int coinCost, int diamondCost) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("index", index);
		customParams.Add("coinCost", coinCost);
		customParams.Add("diamondCost", diamondCost);
		Upsight.recordCustomEvent(UpsightStrings.EconomyBubbleBoyPopMore, customParams);
	}
	
	/// <summary>
	/// Records one finished event for the quest, then one failed-task event for each task in
	/// taskCollection that is not completed. A quest with every task done sends only the first
	/// event.
	/// </summary>
	public void ReportDailyQuestFinished(DailyQuest quest, int day) {
		Debug.Log("ReportDailyQuestFinished " + day);
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("completed_tasks", quest.GetCompletedTasksCount());
		customParams.Add("day", day);
		Upsight.recordCustomEvent(UpsightStrings.EconomyDailyQuestFinished, customParams);
		
		for (int i = 0; i < quest.taskCollection.Length; i++) {
			if (!quest.taskCollection[i].IsCompleted()) {
				ReportDailyTaskFailed(quest.taskCollection[i]);
			}
		}
	}
	
	/// <summary>
	/// Sends progress and goal side by side so the shortfall can be read off, for example 3 against
	/// a goal of 5. Only called from ReportDailyQuestFinished.
	/// </summary>
	private void ReportDailyTaskFailed(DailyTask task) {
		Debug.Log("ReportDailyTaskFailed " + task.taskType);
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("type", task.taskType);
		customParams.Add("progress", task.taskProgressCounter);
		customParams.Add("goal", task.TaskProgressGoal);
		Upsight.recordCustomEvent(UpsightStrings.EconomyDailyTaskFailed, customParams);
	}
	
	public void ReportDailyTaskCompleted(DailyTask task) {
		// Equivalent to currentDayTime / 3600 rounded up. 5400 gives 1.5, reported as 2; exactly
		// 7200 gives 2; 0 gives 0.
		int hoursPassed = Mathf.CeilToInt(ReferenceHolder.Get().dailyQuestController.currentDayTime / 86400f * 24);
		Debug.Log("ReportDailyTaskCompleted hoursPassed = " + hoursPassed);
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("type", task.taskType);
		customParams.Add("hours_passed", hoursPassed);
		Upsight.recordCustomEvent(UpsightStrings.EconomyDailyTaskCompleted, customParams);
	}
	
	public void ReportDailyWeekFinished(List<DailyQuest> questList) {
		// A quest counts as completed only when exactly three of its tasks are done, while the
		// loop below adds up completed tasks across all quests. For example, counts of 3, 2 and 3
		// give 2 completed quests and 8 completed tasks.
		int questsCompleted = questList.Where(dq => dq.GetCompletedTasksCount() == 3).ToList().Count;
		int tasksCompleted = 0;
		for (int i = 0; i < questList.Count; i++) {
			tasksCompleted += questList[i].GetCompletedTasksCount();
		}
		
		Debug.Log("Reporting to upsight Week Finished: questsCompelted = " + questsCompleted + " tasksCompelted = " + tasksCompleted);
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("completed_quests", questsCompleted);
		customParams.Add("completed_tasks", tasksCompleted);
		
		Upsight.recordCustomEvent(UpsightStrings.EconomyDailyWeekFinished, customParams);
	}
	
	/// <summary>
	/// Sends the day the package belongs to and its quality.
	/// </summary>
	public void ReportDailyQuestRewardOpened(RewardPackage reward) {
		Debug.Log("ReportDailyTaskCompleted " + reward.PackageRewardQuality);
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("day", reward.DayCorespondingToRewardPackage);
		customParams.Add("quality", reward.PackageRewardQuality);
		Upsight.recordCustomEvent(UpsightStrings.EconomyDailyQuestRewardOpened, customParams);
	}
	
	//CUSTOM EVENTS
	public void ReportPatientCured(int exp, int coins, bool afterMissing, HospitalCharacterInfo info) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("exp", exp);
		customParams.Add("coins", coins);
		customParams.Add("after_missing", afterMissing);
		customParams.Add("required_diagnosis", info.RequiredCures);
		customParams.Add("cure_count", info.RequiredCures.Count);
		
		Upsight.recordCustomEvent(UpsightStrings.CustomPatientCured, customParams);
	}
	
	/// <summary>
	/// isDaily becomes true when any of the first three tasks of the current daily quest is
	/// DiscardPatients. An exception during the lookup, such as a missing quest or fewer than three
	/// tasks, can only happen before a match is found. It is caught and logged, isDaily stays
	/// false, and the event is still recorded.
	/// </summary>
	public void ReportPatientDismissed(HospitalCharacterInfo info) {
		bool isDaily = false;
		try {
			for (int i = 0; i < 3; i++) {
				if (ReferenceHolder.Get().dailyQuestController.currentDailyQuest.taskCollection[i].taskType == DailyTask.DailyTaskType.DiscardPatients) {
					isDaily = true;
					break;
				}
			}
		} catch {
			Debug.Log("There's probably no daily quest started right now");
		}
		
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("exp", info.EXPForCure);
		customParams.Add("coins", info.CoinsForCure);
		customParams.Add("required_diagnosis", info.RequiredCures);
		customParams.Add("cure_count", info.RequiredCures.Count);
		customParams.Add("is_daily_quest", isDaily);
		
		Upsight.recordCustomEvent(UpsightStrings.CustomPatientDismissed, customParams);
	}
	
	public void ReportLoadTime(double loadTime) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("loading_time", loadTime);
		
		Upsight.recordCustomEvent(UpsightStrings.CustomLoadTime, customParams);
	}
	
	/// <summary>
	/// The current level is formatted into the event name, so each level is a separate event. Coins
	/// and diamonds are sent as strings.
	/// </summary>
	public void ReportCustomLevelUp() {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("coins", GameState.Get().CoinAmount.ToString());
		customParams.Add("diamonds", GameState.Get().DiamondAmount.ToString());
		Upsight.recordCustomEvent(string.Format(UpsightStrings.CustomLevelUp, GameState.Get().actualLevel), customParams);
	}
	
	public void ReportCustomStarterPack(int packNo) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("special_offer_number", packNo);
		Upsight.recordCustomEvent(UpsightStrings.CustomStarterPack, customParams);
	}
	
	/// <summary>
	/// was_missing_coins is added only for Build. An action outside Build, Stored and Restored
	/// leaves actionEvent empty, and the empty name is still passed to recordCustomEvent.
	/// </summary>
	public void ReportItemBuild(UpsightBuildingAction action, string tag, Hospital.HospitalArea area, bool wasMissingCoins, bool isDecorations) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("item", tag);
		customParams.Add("area", area.ToString());
        customParams.Add("is_decoration", isDecorations);
		if (action == UpsightBuildingAction.Build) {		
			customParams.Add("was_missing_coins", wasMissingCoins);
		}
		
		string actionEvent = string.Empty;
		switch(action) {
		case UpsightBuildingAction.Build:
			actionEvent = UpsightStrings.CustomItemBuild;
			break;
		case UpsightBuildingAction.Stored:
			actionEvent = UpsightStrings.CustomItemStored;
			break;
		case UpsightBuildingAction.Restored:
			actionEvent = UpsightStrings.CustomItemRestored;
			break;
		}
		
		Upsight.recordCustomEvent(actionEvent, customParams);
	}
	
	/// <summary>
	/// Building and player levels are both sent as strings. GameState must exist.
	/// </summary>
	public void ReportPanaceaCollectorUpgraded(int buildingLevel) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("building_level", buildingLevel.ToString());
		customParams.Add("player_level", GameState.Get().actualLevel.ToString());
		Upsight.recordCustomEvent(UpsightStrings.EconomyPanaceaUpgraded, customParams);
	}
	
	/// <summary>
	/// isTank selects the tank event over the storage event. The parameters are the same either
	/// way.
	/// </summary>
	public void ReportStorageUpgraded(int buildingLevel, bool isTank) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("building_level", buildingLevel.ToString());
		customParams.Add("player_level", GameState.Get().actualLevel.ToString());
		
		if (isTank)
			Upsight.recordCustomEvent(UpsightStrings.EconomyTankUpgraded, customParams);
		else
			Upsight.recordCustomEvent(UpsightStrings.EconomyStorageUpgraded, customParams);
	}
	
	/// <summary>
	/// is_wise is true only when the save state's ID equals the literal "SuperWise". This needs
	/// GameState, Hospital.VisitingController.Instance and SaveLoadController.SaveState to be
	/// available.
	/// </summary>
	public void ReportTreasureFound() {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("player_level", GameState.Get().actualLevel.ToString());
		customParams.Add("is_visiting", Hospital.VisitingController.Instance.IsVisiting);
		customParams.Add("is_wise", SaveLoadController.SaveState.ID == "SuperWise");
		Upsight.recordCustomEvent(UpsightStrings.EconomyTreasureFound, customParams);
	}
	
	/// <summary>
	/// If reading any value or recording the event throws, the failed variant is recorded with
	/// whatever parameters were added before the throw. For example, a null GameState.Get() throws
	/// at the first Add, so the failed event goes out with an empty dictionary.
	/// </summary>
	public void ReportBugHospitalReset() {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		try {
			customParams.Add("gamestate_level", GameState.Get().actualLevel.ToString());
			customParams.Add("upsight_level", Upsight.getUserAttributeInt(UpsightStrings.UserAttributePlayerLevel));
			customParams.Add("is_visiting", Hospital.VisitingController.Instance.IsVisiting);
			Upsight.recordCustomEvent(UpsightStrings.BugHospitalReset, customParams);
		} catch {
			Upsight.recordCustomEvent(UpsightStrings.BugHospitalResetFailed, customParams);
		}
	}
	
	public void ReportBugLevelZero() {
		Upsight.recordCustomEvent(UpsightStrings.BugHospitalLevelZero, null);
	}
	
	/// <summary>
	/// The caller chooses the event name. Source and StackTrace can be null for an exception object
	/// that was created but never thrown.
	/// </summary>
	public void ReportException(string eventName, System.Exception e) {
		Dictionary<string, object> customParams = new Dictionary<string, object>();
		customParams.Add("message", e.Message);
		customParams.Add("source", e.Source);
		customParams.Add("stack_trace", e.StackTrace);
		Upsight.recordCustomEvent(eventName, customParams);
	}
	
	/// <summary>
	/// Logged through Debug.LogError. The step text is formatted into the event name, so each
	/// distinct step is its own event.
	/// </summary>
	public void ReportLoading(string step) {
		Debug.LogError("ReportLoading " + step);
		Upsight.recordCustomEvent(string.Format(UpsightStrings.CustomLoading, step), null);
	}
	
	/// <summary>
	/// The pop-up and button names are built into the event name rather than sent as parameters.
	/// </summary>
	public void ReportButtonClick(string popUpName, string buttonName) {
		Upsight.recordCustomEvent(string.Format(UpsightStrings.CustomUI, popUpName, buttonName), null);
	}
	
	/// <summary>
	/// An unmapped action logs an error and returns without recording anything.
	/// GetScopeForMilestone, by contrast, carries on with an empty string.
	/// </summary>
	public void ReportSocialAction(UpsightSocialAction action) {
		string socialAction = string.Empty;
		
		switch(action)
		{
		case UpsightSocialAction.VisitFromPharmacy: 		socialAction = UpsightStrings.SocialVisitFromPharmacy; break;
		case UpsightSocialAction.VisitFromFriends: 			socialAction = UpsightStrings.SocialVisitFromFriends; break;
		case UpsightSocialAction.VisitFromFollowers: 		socialAction = UpsightStrings.SocialVisitFromFollowers; break;
		case UpsightSocialAction.VisitFromFollowing: 		socialAction = UpsightStrings.SocialVisitFromFollowing; break;
		case UpsightSocialAction.VisitFromDummies: 			socialAction = UpsightStrings.SocialVisitFromDummies; break;			
		case UpsightSocialAction.VisitFromHelpPlantation: 	socialAction = UpsightStrings.SocialVisitFromHelpPlantation; break;
		case UpsightSocialAction.VisitFromHelpEpidemy: 		socialAction = UpsightStrings.SocialVisitFromHelpEpidemy; break;
		case UpsightSocialAction.HelpRequestPlantation: 	socialAction = UpsightStrings.SocialHelpRequestPlantation; break;
		case UpsightSocialAction.HelpRequestEpidemy: 		socialAction = UpsightStrings.SocialHelpRequestEpidemy; break;
		case UpsightSocialAction.HelpGivenPlantation: 		socialAction = UpsightStrings.SocialHelpGivenPlantation; break;
		case UpsightSocialAction.HelpGivenEpidemy: 			socialAction = UpsightStrings.SocialHelpGivenEpidemy; break;
		case UpsightSocialAction.FacebookConnect:			socialAction = UpsightStrings.SocialFacebookConnect; break;
		case UpsightSocialAction.FacebookDisconnect:		socialAction = UpsightStrings.SocialFacebookDisconnect; break;
		case UpsightSocialAction.GameCenterConnect:			socialAction = UpsightStrings.SocialGameCenterConnect; break;
		case UpsightSocialAction.GameCenterDisconnect:		socialAction = UpsightStrings.SocialGameCenterDisconnect; break;
		case UpsightSocialAction.GooglePlayConnect:			socialAction = UpsightStrings.SocialGooglePlayConnect; break;
		case UpsightSocialAction.GooglePlayDisconnect:		socialAction = UpsightStrings.SocialGooglePlayDisconnect; break;
		
		default: Debug.LogError("Incorrect social action"); return;
		}
		
		Upsight.recordCustomEvent(socialAction, null);
	}
	
	public void ReportIAPStore(bool open)
	{
		if (open)
			Upsight.recordCustomEvent(UpsightStrings.CustomIAPStoreOpen, null);
		else
			Upsight.recordCustomEvent(UpsightStrings.CustomIAPStoreExit, null);
	}
	
	public void ReportPlantationBug() {
		Upsight.recordCustomEvent(UpsightStrings.BugPlantation, null);
	}
	
	/// <summary>
	/// Any value below 0.1, including 0 or a negative one, falls back to 1. For example, 0.05
	/// returns 1 and 0.5 returns 0.5.
	/// </summary>
	public float GetCoinIAPMultiplier()
	{
		float mult = Upsight.getManagedFloat("iap_coin_multiplier");
        if(mult < 0.1)
        {
			mult = 1;
		}
		
		return mult;
	}
	
	/// <summary>
	/// Reads six managed ints in order, so array index i holds the value keyed with i + 1. No
	/// fallback is applied; whatever the plugin returns is passed through.
	/// </summary>
	public int[] GetDiamondIAPAmounts()
	{
		int[] values = {
			Upsight.getManagedInt("iap_diamond_1"),
			Upsight.getManagedInt("iap_diamond_2"),
			Upsight.getManagedInt("iap_diamond_3"),
			Upsight.getManagedInt("iap_diamond_4"),
			Upsight.getManagedInt("iap_diamond_5"),
			Upsight.getManagedInt("iap_diamond_6")
		};
		
		return values;
	}

	/// <summary>
	/// The list is created on first use, so rewards can be queued even when none was assigned in
	/// the inspector.
	/// </summary>
	public void AddPendingReward(UpsightReward reward)
	{
		if (pendingRewards == null)
		{
			pendingRewards = new List<UpsightReward>();
		}
		
		pendingRewards.Add(reward);
	}

	/// <summary>
	/// Rewards are granted in list order, and the index staggers each particle delay by one second:
	/// 0.25 s, 1.25 s, 2.25 s and so on. The list is emptied even when an unknown reward throws, so
	/// no reward is granted twice.
	/// </summary>
	public void GrantPendingRewards()
	{
		// A null or empty list only writes a log line and grants nothing.
		if (pendingRewards == null || pendingRewards.Count == 0)
		{
			Debug.Log("No pending rewards to grant.");
			return;
		}
		
		try
		{
			// The count is read on every pass, so a reward added to the list during GrantReward is
			// also granted in this loop before the Clear.
			for (int i = 0; i < pendingRewards.Count; i++)
			{
				GrantReward(pendingRewards[i], i);
			}
		}
		finally
		{
			pendingRewards.Clear();
		}
	}

	/// <summary>
	/// Adds the resource to GameState at once, then starts a gift particle whose completion
	/// delegate calls UpdateCounter with the same quantity. The stored balance therefore changes
	/// before the animation ends. Only the coin and diamond reward identifiers are handled; any
	/// other identifier throws.
	/// </summary>
	private void GrantReward(UpsightReward reward, int index)
	{
		if (reward.productIdentifier == UpsightStrings.RewardCoin)
		{
			Debug.Log("Reward coins: " + reward.quantity);
			
			GameState.Get().AddResource(ResourceType.Coin, reward.quantity, UpsightEconomySource.UpsightBillboardReward, false);
			ReferenceHolder.Get().giftSystem.CreateGiftParticleUI(SimpleUI.GiftType.Coin, Vector3.zero, reward.quantity, 0.25f + index, 1.75f, Vector3.one, Vector3.one, null, null, delegate() {
				GameState.Get().UpdateCounter(ResourceType.Coin, reward.quantity);
			});
		}
		else if (reward.productIdentifier == UpsightStrings.RewardDiamond)
		{
			Debug.Log("Reward diamonds");
			
			GameState.Get().AddResource(ResourceType.Diamonds, reward.quantity, UpsightEconomySource.UpsightBillboardReward, false);
			ReferenceHolder.Get().giftSystem.CreateGiftParticleUI(SimpleUI.GiftType.Diamond, Vector3.zero, reward.quantity, 0.25f + index, 1.75f, Vector3.one, Vector3.one, null, null, delegate() {
				GameState.Get().UpdateCounter(ResourceType.Diamonds, reward.quantity);
			});
		}
		else
		{
			throw new IsoEngine.IsoException("INCORRECT UPSIGHT REWARD: " + reward.productIdentifier);
		}
	}
	
	
	
	//---------------------
	//USER ATTRIBUTES
	//---------------------
	
	public void UpdateFacebookConnectedAttribute(bool isConnected) {
		Upsight.setUserAttributeBool(UpsightStrings.UserAttributeFacebookConnected, isConnected);
	}
	
	public void UpdateFacebookIDAttribute(string facebookId) {
		Upsight.setUserAttributeString(UpsightStrings.UserAttributeFacebookId, facebookId);
	}
	
	/// <summary>
	/// Requests the email field from the Facebook Graph API asynchronously. The attribute and
	/// emailSet are set only inside the callback, and only when the result has no error. While a
	/// request is still pending emailSet is still false, so another call sends a second request.
	/// The try only covers starting the request, not the callback.
	/// </summary>
	public void UpdateFacebookEmailAttribute() {
		if (this.emailSet)
			return;
			
		try {
			var apiQuery = "/me?fields=email";
			FB.API(apiQuery, HttpMethod.GET, delegate(IGraphResult result) {
				if (result.Error == null)
				{
					string email = result.ResultDictionary["email"].ToString();
					
					Upsight.setUserAttributeString(UpsightStrings.UserAttributeFacebookEmail, email);
					this.emailSet = true;
				}
			});
		}
		catch {}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the NTT key has never been stored, so a fresh install
	/// sends 0.
	/// </summary>
	public void UpdateNttAttribute() {
		Upsight.setUserAttributeInt(UpsightStrings.UserAttributeNTT, PlayerPrefs.GetInt("NTT"));
	}

	/// <summary>
	/// These attribute setters push a value straight to Upsight and nothing here keeps them in
	/// sync, so callers must invoke them whenever the value changes.
	/// </summary>
	public void UpdatePlayerLevelAttribute(int level) {
		Upsight.setUserAttributeInt(UpsightStrings.UserAttributePlayerLevel, level);
	}

	public void UpdateSoftCurrencyAttribute(int coins) {
		Upsight.setUserAttributeInt(UpsightStrings.UserAttributeSoftCurrency, coins);
	}

	public void UpdateHardCurrencyAttribute(int diamonds) {
		Upsight.setUserAttributeInt(UpsightStrings.UserAttributeHardCurrency, diamonds);
	}

	public void UpdateHospitalNameAttribute(string hospitalName) {
		Upsight.setUserAttributeString(UpsightStrings.UserAttributeHospitalName, hospitalName);
	}
	
	public void UpdateCognitoIDAttribute(string cognitoID) {
		Upsight.setUserAttributeString(UpsightStrings.UserAttributeCognitoID, cognitoID);
	}
}
