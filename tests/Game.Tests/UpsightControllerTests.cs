/*
 * Drives UpsightController and asserts on what Upsight records: milestones, shown billboards, push
 * registration, user attributes, and named events with their property dictionaries. Each test
 * reads events back through EventNames() and Events(name). The assertions therefore depend on call
 * order, on the exact spelling of names, and on whether a value is stored as a string or a number.
 * GameState level, balances and visiting mode are set directly beforehand to steer which branch
 * the controller takes.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Hospital;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class UpsightControllerTests : SceneTest
{
	[Fact]
	public void FirstControllerInitialisesAndStaysWhileASecondDestroysItself()
	{
		// Resets the host and Upsight and rebuilds the scene so the controller starts from scratch
		// inside this test. The NTT pref is set before the frame runs, and the assertion expects
		// it in the user attributes.
		Host.Reset();
		Upsight.Reset();
		Scene.Build();
		PlayerPrefs.SetInt("NTT", 1);
		UpsightController first = Controller;
		UpsightController second = new GameObject("Second").AddComponent<UpsightController>();
		Host.RunFrame();

		Assert.True(Upsight.Initialized);
		Assert.Same(first, UpsightController.instance);
		// Unity's overloaded == reports a destroyed component as null, so this checks that the
		// second controller removed itself while the first stayed the instance.
		Assert.True(second == null);
		Assert.True(first != null);
		Assert.True(Upsight.PushRegistered);
		Assert.Equal(1, Upsight.UserAttributes[UpsightStrings.UserAttributeNTT]);
	}

	[Fact]
	public void CheckContentAvailabilityReportsOnlyScopesWithoutReadyContent()
	{
		// Making iap_shop_open content ready keeps it out of the check below, which reports only
		// milestones whose content is not ready.
		Upsight.AddCampaign("iap_shop_open");
		Controller.ReportMilestone(UpsightMilestone.IAPShopOpen);
		Upsight.RecordedMilestones.Clear();

		Controller.CheckContentAvailability();
		Assert.Equal(new[] { "game_reloaded", "missing_resources_closed", "timed_offer" }, Upsight.RecordedMilestones);

		// At level 5, rewarded_ad_billboard joins the list in second place; at the default level
		// it is left out.
		GameState.Get().actualLevel = 5;
		Upsight.RecordedMilestones.Clear();
		Controller.CheckContentAvailability();
		Assert.Equal(new[] { "game_reloaded", "rewarded_ad_billboard", "missing_resources_closed", "timed_offer" }, Upsight.RecordedMilestones);
	}

	[Fact]
	public void BillboardIsPreparedAtOnceOrAfterItsDelay()
	{
		Upsight.AddCampaign("test");
		Controller.ReportMilestone(UpsightMilestone.Test);
		// With no delay the billboard shows at once. With the 2-second delay below, nothing new
		// shows at 1.9 s, and it shows by 2.1 s.
		Controller.PrepareBillboard(UpsightMilestone.Test);
		Assert.Equal(new[] { "test" }, Upsight.ShownBillboards);

		Controller.ReportMilestone(UpsightMilestone.Test);
		Controller.PrepareBillboard(UpsightMilestone.Test, 2f);
		Run(1.9f);
		Assert.Single(Upsight.ShownBillboards);
		Run(0.2f);
		Assert.Equal(2, Upsight.ShownBillboards.Count);

		Controller.UnregisterForPush();
		Assert.False(Upsight.PushRegistered);
		Controller.RegisterForPush();
		Assert.True(Upsight.PushRegistered);
	}

	[Fact]
	public void FunnelsNumberTheirStepsFromOne()
	{
		// Most step numbers are the enum value plus one: booster value 1 gives step 2 and vip
		// value 2 gives step 3. Level-up uses the level itself (4 gives 4.4), and the tutorial
		// uses the given step (2).
		Controller.ReportFunnelLevelUp(4);
		Controller.ReportFunnelTutorialStepComplete(2, StepTag.FreePlay);
		Controller.ReportFunnelBillboardAd((UpsightFunnelStepBillboardAd)0);
		Controller.ReportFunnelBooster((UpsightFunnelStepBoosters)1);
		Controller.ReportFunnelVip((UpsightFunnelStepVip)2);
		Controller.ReportFunnelIAPPopUp((UpsightFunnelStepIAPPopUp)0);
		Controller.ReportFunnelIAPMissingResources(UpsightFunnelStepIAPMissingResources.OpenIAPPopUp);
		Controller.ReportFunnelIAPMissingDiamonds(UpsightFunnelStepIAPMissingDiamonds.OpenIAPPopUp);
		Controller.ReportFunnelIAPVGP(UpsightFunnelStepIAPVGP.VGPOpen);

		Assert.Equal(new[] {
			"funnel.level.4.4", "funnel.tutorial.2.FreePlay", "funnel.billboard_ad.1.0", "funnel.boosters.2.1", "funnel.vip.3.2",
			"funnel.iap_popup.1.0", "funnel.iap_missing_resources.1.OpenIAPPopUp", "funnel.iap_missing_diamonds.1.OpenIAPPopUp",
			"funnel.iap_vgp.1.VGPOpen" }, EventNames());
	}

	[Fact]
	public void IAPReportsTheFirstPurchaseOnlyOnce()
	{
		var product = new Product("diamonds_1", "$0.99");
		// A purchase count of 1 adds a 1st_purchase event ahead of the normal one. With count 2
		// only economy.iap follows, so there are three events in all.
		GameState.Get().IAPPurchasesCount = 1;
		Controller.ReportIAP(product, UpsightCurrencyType.Hard);
		GameState.Get().IAPPurchasesCount = 2;
		Controller.ReportIAP(product, UpsightCurrencyType.Hard);

		Assert.Equal(new[] { "economy.iap.1st_purchase", "economy.iap", "economy.iap" }, EventNames());
		// The first economy.iap event carries the price string, the currency name, level 1 and the
		// product id.
		Dictionary<string, object> iap = Events("economy.iap")[0];
		Assert.Equal("$0.99", iap["value"]);
		Assert.Equal("Hard", iap["currency"]);
		Assert.Equal(1, iap["level"]);
		Assert.Equal("diamonds_1", iap["sku"]);
	}

	[Fact]
	public void CurrencyUsageIsRecordedByResourceAndAction()
	{
		UpsightEconomySource source = UpsightEconomySource.UpsightBillboardReward;
		// With no action given, the call counts as a spend, so 10 coins become economy.spend.coin
		// with amount "10". Resource names are lower-cased into the event name, so PositiveEnergy
		// becomes positiveenergy.
		Controller.ReportCurrencyUsage(ResourceType.Coin, source, 10);
		Controller.ReportCurrencyUsage(ResourceType.Coin, source, 11, UpsightCurrencyAction.Earn);
		Controller.ReportCurrencyUsage(ResourceType.Diamonds, source, 3, UpsightCurrencyAction.Earn);
		Controller.ReportCurrencyUsage(ResourceType.PositiveEnergy, source, 4);
		Controller.ReportCurrencyUsage(ResourceType.PositiveEnergy, source, 5, UpsightCurrencyAction.Earn);
		Controller.ReportCurrencyUsage(ResourceType.Exp, source, 6, UpsightCurrencyAction.Spend);

		Assert.Equal(new[] { "economy.spend.coin", "economy.earn.coin", "economy.earn.diamond", "economy.spend.positiveenergy",
			"economy.earn.positiveenergy", "economy.earn.exp" }, EventNames());
		Assert.Equal("10", Events("economy.spend.coin")[0]["amount"]);
		Assert.Equal(source, Events("economy.spend.coin")[0]["source"]);
		Assert.Equal("6", Events("economy.earn.exp")[0]["amount"]);
	}

	[Fact]
	public void OnlyTheFirstDiamondSpendAfterAPurchaseIsMarked()
	{
		// The flag marks only the next diamond spend: the first event has first_after_iap true and
		// the second has it false.
		IAPController.diamondsJustPurchased = true;
		Controller.ReportCurrencyUsage(ResourceType.Diamonds, UpsightEconomySource.UpsightBillboardReward, 2);
		Controller.ReportCurrencyUsage(ResourceType.Diamonds, UpsightEconomySource.UpsightBillboardReward, 2);

		List<Dictionary<string, object>> spends = Events("economy.spend.diamond");
		Assert.Equal(true, spends[0]["first_after_iap"]);
		Assert.Equal(false, spends[1]["first_after_iap"]);
	}

	[Fact]
	public void MedicineBoostersAndBubbleBoyAreRecorded()
	{
		// Medicine events keep index and amount as strings ("3", "5"), while bubble-boy values
		// stay numbers. An entry fee of 0 is reported as free, and 15 as not free.
		Controller.ReportMedicineUsage((MedicineType)0, 3, 2, UpsightCurrencyAction.Spend, (UpsightMedicineSource)0);
		Controller.ReportMedicineUsage((MedicineType)0, 3, 5, UpsightCurrencyAction.Earn, (UpsightMedicineSource)0);
		Controller.ReportBoosterSpent(7);
		Controller.ReportBoosterEarned(8);
		Controller.ReportBubbleBoyOpened(0);
		Controller.ReportBubbleBoyGameStarted(15);
		Controller.ReportBubbleBoyRefund(30);
		Controller.ReportBubbleBoyPopMore(2, 100, 3);

		Assert.Equal(new[] { "economy.spend.medicine", "economy.earn.medicine", "economy.spend.booster", "economy.earn.booster",
			"economy.bubbleboy.open", "economy.bubbleboy.game_started", "economy.bubbleboy.refund", "economy.bubbleboy.pop_more" }, EventNames());
		Assert.Equal("3", Events("economy.spend.medicine")[0]["medicine_index"]);
		Assert.Equal("5", Events("economy.earn.medicine")[0]["amount"]);
		Assert.Equal("7", Events("economy.spend.booster")[0]["id"]);
		Assert.Equal(true, Events("economy.bubbleboy.open")[0]["isFree"]);
		Assert.Equal(false, Events("economy.bubbleboy.game_started")[0]["isFree"]);
		Assert.Equal(15, Events("economy.bubbleboy.game_started")[0]["entryFee"]);
		Assert.Equal(30, Events("economy.bubbleboy.refund")[0]["refundCoinsAmount"]);
		Assert.Equal(100, Events("economy.bubbleboy.pop_more")[0]["coinCost"]);
	}

	[Fact]
	public void DailyQuestEventsCountCompletedAndFailedTasks()
	{
		// done reaches its goal (2 of 2) and failed does not (1 of 5). The quest therefore counts
		// one completed task and sends one task_failed event per unfinished task, here two.
		var done = new DailyTask(DailyTask.DailyTaskType.DiscardPatients, 2) { taskProgressCounter = 2 };
		var failed = new DailyTask(DailyTask.DailyTaskType.DiscardPatients, 5) { taskProgressCounter = 1 };
		var quest = new DailyQuest(done, failed, failed);
		Controller.ReportDailyQuestFinished(quest, 4);
		Assert.Equal(1, Events("economy.dq.quest_finished")[0]["completed_tasks"]);
		Assert.Equal(4, Events("economy.dq.quest_finished")[0]["day"]);
		Assert.Equal(2, Events("economy.dq.task_failed").Count);
		Assert.Equal(1, Events("economy.dq.task_failed")[0]["progress"]);
		Assert.Equal(5, Events("economy.dq.task_failed")[0]["goal"]);

		// 3601 seconds is one second past an hour and is expected as 2 hours_passed, so a started
		// hour counts as a whole one.
		ReferenceHolder.Get().dailyQuestController.currentDayTime = 3601;
		Controller.ReportDailyTaskCompleted(done);
		Assert.Equal(2, Events("economy.dq.task_completed")[0]["hours_passed"]);

		// Only the all-done quest counts as completed, while completed tasks add up across quests:
		// 3 + 1 = 4.
		Controller.ReportDailyWeekFinished(new List<DailyQuest> { new DailyQuest(done, done, done), quest });
		Assert.Equal(1, Events("economy.dq.week_finished")[0]["completed_quests"]);
		Assert.Equal(4, Events("economy.dq.week_finished")[0]["completed_tasks"]);

		Controller.ReportDailyQuestRewardOpened(new RewardPackage { DayCorespondingToRewardPackage = 3, PackageRewardQuality = 2 });
		Assert.Equal(3, Events("economy.dq.reward_opened")[0]["day"]);
		Assert.Equal(2, Events("economy.dq.reward_opened")[0]["quality"]);
	}

	[Fact]
	public void CuredAndDismissedPatientsAreRecordedApart()
	{
		HospitalCharacterInfo patient = new GameObject("Patient").AddComponent<HospitalCharacterInfo>();
		// The one required cure gives cure_count 1, and the dismissal's exp and coins match the
		// patient's cure rewards.
		patient.RequiredCures.Add(new MedicineRef((MedicineType)0, 1));
		patient.EXPForCure = 12;
		patient.CoinsForCure = 40;

		Controller.ReportPatientCured(12, 40, true, patient);
		Controller.ReportPatientDismissed(patient);
		var other = new DailyTask((DailyTask.DailyTaskType)1, 1);
		// A current daily quest holding a DiscardPatients task makes the second dismissal report
		// is_daily_quest true; the first dismissal came before it and reports false.
		ReferenceHolder.Get().dailyQuestController.currentDailyQuest = new DailyQuest(other, new DailyTask(DailyTask.DailyTaskType.DiscardPatients, 1), other);
		Controller.ReportPatientDismissed(patient);

		Assert.Single(Events("economy.patient_cured"));
		Assert.Equal(true, Events("economy.patient_cured")[0]["after_missing"]);
		List<Dictionary<string, object>> dismissed = Events("economy.patient_dismissed");
		Assert.Equal(false, dismissed[0]["is_daily_quest"]);
		Assert.Equal(true, dismissed[1]["is_daily_quest"]);
		Assert.Equal(12, dismissed[0]["exp"]);
		Assert.Equal(40, dismissed[0]["coins"]);
		Assert.Equal(1, dismissed[0]["cure_count"]);
	}

	[Fact]
	public void GameAndBuildingEventsAreRecordedAsWritten()
	{
		// Level 9 names the level-up event levelup.9 and gives tank_upgraded a player_level of
		// "9".
		GameState.Get().actualLevel = 9;
		Controller.ReportLoadTime(2.5);
		Controller.ReportCustomLevelUp();
		Controller.ReportCustomStarterPack(2);
		Controller.ReportItemBuild(UpsightBuildingAction.Build, "BlueDoc", (HospitalArea)0, true, false);
		// Stored events leave out was_missing_coins, while build events carry it.
		Controller.ReportItemBuild(UpsightBuildingAction.Stored, "Bench", (HospitalArea)0, false, true);
		Controller.ReportItemBuild(UpsightBuildingAction.Restored, "Bench", (HospitalArea)0, false, true);
		Controller.ReportPanaceaCollectorUpgraded(2);
		// Passing true reports a tank upgrade and false a storage upgrade; both appear in call
		// order.
		Controller.ReportStorageUpgraded(3, true);
		Controller.ReportStorageUpgraded(4, false);
		Controller.ReportBugLevelZero();
		Controller.ReportPlantationBug();
		Controller.ReportLoading("assets");
		Controller.ReportButtonClick("shop", "buy");
		Controller.ReportIAPStore(true);
		Controller.ReportIAPStore(false);

		Assert.Equal(new[] { "load_time", "levelup.9", "starter_pack_purchased", "ui.building_build", "ui.building_stored", "ui.building_restored",
			"economy.panacea_upgraded", "economy.tank_upgraded", "economy.storage_upgraded", "bug.level_zero", "bug.plantation",
			"loading.assets", "ui.shop.buy", "ui.store.open", "ui.store.exit" }, EventNames());
		Assert.Equal("1000", Events("levelup.9")[0]["coins"]);
		Assert.Equal("20", Events("levelup.9")[0]["diamonds"]);
		Assert.Equal(2, Events("starter_pack_purchased")[0]["special_offer_number"]);
		Assert.Equal(true, Events("ui.building_build")[0]["was_missing_coins"]);
		Assert.False(Events("ui.building_stored")[0].ContainsKey("was_missing_coins"));
		Assert.Equal(true, Events("ui.building_stored")[0]["is_decoration"]);
		Assert.Equal("9", Events("economy.tank_upgraded")[0]["player_level"]);
		Assert.Equal("4", Events("economy.storage_upgraded")[0]["building_level"]);
	}

	[Fact]
	public void TreasureAndHospitalResetReportVisitingAndTheirFailure()
	{
		// Visiting mode and the SuperWise save ID make the treasure event report both flags. The
		// ID is cleared afterwards so the later checks don't see it.
		HospitalAreasMapController.Map.VisitingMode = true;
		SaveLoadController.SaveState.ID = "SuperWise";
		Controller.ReportTreasureFound();
		Assert.Equal(true, Events("economy.treasure_found")[0]["is_visiting"]);
		Assert.Equal(true, Events("economy.treasure_found")[0]["is_wise"]);
		SaveLoadController.SaveState.ID = string.Empty;

		Controller.UpdatePlayerLevelAttribute(3);
		Controller.ReportBugHospitalReset();
		Assert.Equal(3, Events("bug.hospital_reset")[0]["upsight_level"]);
		Assert.Equal(true, Events("bug.hospital_reset")[0]["is_visiting"]);

		// With no VisitingController the reset is reported as bug.hospital_reset_failed. That
		// event carries gamestate_level as a string and has no is_visiting.
		VisitingController.Instance = null;
		Controller.ReportBugHospitalReset();
		Dictionary<string, object> failed = Events("bug.hospital_reset_failed")[0];
		Assert.Equal("1", failed["gamestate_level"]);
		Assert.False(failed.ContainsKey("is_visiting"));
	}

	[Fact]
	public void ExceptionsAreRecordedWithTheirDetails()
	{
		try { throw new System.InvalidOperationException("broken"); }
		catch (System.Exception e) { Controller.ReportException("exception.save", e); }

		Dictionary<string, object> recorded = Events("exception.save")[0];
		Assert.Equal("broken", recorded["message"]);
		Assert.NotNull(recorded["stack_trace"]);
	}

	[Fact]
	public void EverySocialActionHasItsEventAndAnUnknownOneNone()
	{
		foreach (UpsightSocialAction action in System.Enum.GetValues(typeof(UpsightSocialAction)))
			Controller.ReportSocialAction(action);
		// 99 matches no action and adds no event, so the list holds exactly one name per defined
		// action, in enum order.
		Controller.ReportSocialAction((UpsightSocialAction)99);

		Assert.Equal(new[] { "social.visit.pharmacy", "social.visit.friends", "social.visit.followers", "social.visit.following",
			"social.visit.dummies", "social.visit.help_plantation", "social.visit.help_epidemy", "social.help.request.plantation",
			"social.help.request.epidemy", "social.help.given.plantation", "social.help.given.epidemy", "social.facebook_connect",
			"social.facebook_disconnect", "social.gamecenter_connect", "social.gamecenter_disconnect", "social.googleplay_connect",
			"social.googleplay_disconnect" }, EventNames());
	}

	[Fact]
	public void ManagedValuesGiveTheCoinMultiplierAndDiamondAmounts()
	{
		// The multiplier is 1 when unset, and also when set to 0.05; 1.5 is returned as set.
		Assert.Equal(1f, Controller.GetCoinIAPMultiplier());
		Upsight.SetManagedValue("iap_coin_multiplier", 0.05f);
		Assert.Equal(1f, Controller.GetCoinIAPMultiplier());
		Upsight.SetManagedValue("iap_coin_multiplier", 1.5f);
		Assert.Equal(1.5f, Controller.GetCoinIAPMultiplier());

		// Keys iap_diamond_1 to iap_diamond_6 are read back in that order.
		for (int i = 1; i <= 6; i++) Upsight.SetManagedValue("iap_diamond_" + i, i * 10);
		Assert.Equal(new[] { 10, 20, 30, 40, 50, 60 }, Controller.GetDiamondIAPAmounts());
	}

	[Fact]
	public void PendingRewardsAreAddedAtOnceAndShownAsEachParticleLands()
	{
		GameState state = GameState.Get();
		// Balances rise at once from 1000 coins and 20 diamonds to 1100 and 25. The shown values
		// wait for the gift particles, one child each under the gift system.
		Controller.AddPendingReward(new UpsightReward { productIdentifier = "coin", quantity = 100 });
		Controller.AddPendingReward(new UpsightReward { productIdentifier = "diamond", quantity = 5 });
		Controller.GrantPendingRewards();

		Assert.Equal(1100, state.CoinAmount);
		Assert.Equal(25, state.DiamondAmount);
		Assert.Equal(1000, state.ShownCoins.Value);
		Assert.Empty(Controller.pendingRewards);
		Assert.Equal(2, ReferenceHolder.Get().giftSystem.transform.childCount);
		Assert.Equal(UpsightEconomySource.UpsightBillboardReward, Events("economy.earn.coin")[0]["source"]);

		// After 2.1 s shown coins read 1100 while shown diamonds still read 20. One more second
		// brings them to 25 and removes both particles.
		Run(2.1f);
		Assert.Equal(1100, state.ShownCoins.Value);
		Assert.Equal(20, state.ShownDiamonds.Value);
		Run(1f);
		Assert.Equal(25, state.ShownDiamonds.Value);
		Assert.Equal(0, ReferenceHolder.Get().giftSystem.transform.childCount);
	}

	[Fact]
	public void AnUnknownRewardThrowsAndTheRewardsBeforeItAreNotGrantedAgain()
	{
		Controller.AddPendingReward(new UpsightReward { productIdentifier = "coin", quantity = 100 });
		// gem is not a known reward, so granting throws after the coin reward was already applied.
		// The second grant must not add the 100 again, and the list ends empty.
		Controller.AddPendingReward(new UpsightReward { productIdentifier = "gem", quantity = 1 });
		Assert.Throws<IsoEngine.IsoException>(() => Controller.GrantPendingRewards());
		Controller.GrantPendingRewards();
		Assert.Equal(1100, GameState.Get().CoinAmount);
		Assert.Empty(Controller.pendingRewards);
	}

	[Fact]
	public void UserAttributesAreSetAndTheEmailAskedUntilItArrives()
	{
		Controller.UpdateFacebookConnectedAttribute(true);
		Controller.UpdateFacebookIDAttribute("fb1");
		Controller.UpdatePlayerLevelAttribute(7);
		Controller.UpdateSoftCurrencyAttribute(500);
		Controller.UpdateHardCurrencyAttribute(12);
		Controller.UpdateHospitalNameAttribute("St. Test");
		Controller.UpdateCognitoIDAttribute("cog");
		// With no email in the Facebook profile, no facebook_email attribute is set. Once an email
		// appears it is stored, and a later call with a changed email leaves the first value in
		// place.
		Controller.UpdateFacebookEmailAttribute();
		Assert.False(Upsight.UserAttributes.ContainsKey("facebook_email"));

		FB.Profile = new Dictionary<string, object> { { "email", "a@b.c" } };
		Controller.UpdateFacebookEmailAttribute();
		FB.Profile["email"] = "x@y.z";
		Controller.UpdateFacebookEmailAttribute();

		Assert.Equal(true, Upsight.UserAttributes["facebook_connected"]);
		Assert.Equal("fb1", Upsight.UserAttributes["facebook_id"]);
		Assert.Equal(7, Upsight.UserAttributes["player_level"]);
		Assert.Equal(500, Upsight.UserAttributes["soft_currency"]);
		Assert.Equal(12, Upsight.UserAttributes["hard_currency"]);
		Assert.Equal("St. Test", Upsight.UserAttributes["hospital_name"]);
		Assert.Equal("cog", Upsight.UserAttributes["cognito_id"]);
		Assert.Equal("a@b.c", Upsight.UserAttributes["facebook_email"]);
	}
}
