/*
 * Exercises the starter pack and timed offer through the scene. Managed values decide whether the
 * offer is active, how long it lasts and when its campaign ends. Content readiness comes from a
 * campaign plus a reported milestone, and Run advances time so the periodic checks fire.
 * Assertions read button states, the TimedOfferStatus text, recorded milestones, shown billboards
 * and event names.
 */
using System;
using Hospital;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpsightOffersTests : SceneTest
{
	private static GameObject StarterPackButton { get { return UIController.get.starterPackButton; } }
	private static GameObject TimedOfferButton { get { return UIController.get.timedOfferButton; } }
	private static string Status { get { return Find<Text>("TimedOfferStatus").text; } }

	/// <summary>
	/// Sets the three managed values the timed offer reads; the end date is the Unix time
	/// campaignLeft from now.
	/// </summary>
	private static void SetTimedOffer(bool active, int durationHours, TimeSpan campaignLeft)
	{
		Upsight.SetManagedValue("timed_offer_active", active);
		Upsight.SetManagedValue("timed_offer_duration", durationHours);
		Upsight.SetManagedValue("timed_offer_end_date", ServerTime.UnixTime(DateTime.UtcNow + campaignLeft));
	}

	/// <summary>
	/// Adding the campaign and then reporting its milestone makes timed_offer content ready.
	/// </summary>
	private static void ReadyTimedOfferContent()
	{
		Upsight.AddCampaign("timed_offer");
		Controller.ReportMilestone(UpsightMilestone.TimedOffer);
	}

	[Fact]
	public void ButtonAndToggleClicksAreReported()
	{
		Find<Button>("SettingsButton").onClick.Invoke();
		Toggle toggle = Find<Toggle>("MusicToggle");
		// Each change of the toggle is reported, so switching on and then off gives two
		// ui.settings.music events.
		toggle.isOn = true;
		toggle.isOn = false;

		Assert.Equal(new[] { "ui.main.settings", "ui.settings.music", "ui.settings.music" }, EventNames());
	}

	[Fact]
	public void StarterPackShowsFromLevelSixOnceItsContentIsReady()
	{
		Upsight.AddCampaign("starter_pack");
		GameState.Get().actualLevel = 6;
		TimedOfferButton.SetActive(true);
		// The first 30 s only asks for starter_pack content. The button appears on the next check,
		// and showing it hides the timed-offer button.
		Run(30);
		Assert.Contains("starter_pack", Upsight.RecordedMilestones);
		Assert.False(StarterPackButton.activeSelf);

		Run(30);
		Assert.True(StarterPackButton.activeSelf);
		Assert.False(TimedOfferButton.activeSelf);
	}

	[Fact]
	public void StarterPackWaitsBelowLevelSixAndWhileVisiting()
	{
		// Below level six, and then at level six while visiting, no starter_pack milestone is
		// recorded. Leaving visiting mode lets the next check record it.
		Run(30);
		HospitalAreasMapController.Map.VisitingMode = true;
		GameState.Get().actualLevel = 6;
		Run(30);
		Assert.DoesNotContain("starter_pack", Upsight.RecordedMilestones);

		HospitalAreasMapController.Map.VisitingMode = false;
		Run(30);
		Assert.Contains("starter_pack", Upsight.RecordedMilestones);
	}

	[Fact]
	public void StarterPackPollingEndsOnceBought()
	{
		GameState.Get().actualLevel = 6;
		StarterPackButton.SetActive(true);
		Controller.starterPack.ReportPurchased();
		Assert.False(StarterPackButton.activeSelf);

		// After purchase the checks stop, so even with StarterPackUsed reset no milestone is
		// recorded over the next 90 s.
		Run(30);
		GameState.Get().StarterPackUsed = false;
		Run(90);
		Assert.DoesNotContain("starter_pack", Upsight.RecordedMilestones);
	}

	[Fact]
	public void StarterPackVGPAsksForContentAndShowsIt()
	{
		Upsight.AddCampaign("starter_pack");
		UpsightStarterPack pack = Controller.starterPack;
		pack.PrepareVGP();
		// The second PrepareVGP records no second milestone.
		pack.PrepareVGP();
		Assert.Single(Upsight.RecordedMilestones, "starter_pack");

		UpsightController.currentIAPFunnel = CurrentIAPFunnel.MissingDiamonds;
		// Pressing the button moves the IAP funnel to VGP, logs its first step and shows the
		// starter_pack billboard.
		Press(UIController.get.starterPackButton);
		Assert.Equal(CurrentIAPFunnel.VGP, UpsightController.currentIAPFunnel);
		Assert.Equal(new[] { "funnel.iap_vgp.1.VGPOpen" }, EventNames());
		Assert.Equal(new[] { "starter_pack" }, Upsight.ShownBillboards);
		Assert.True(Controller.IsContentReadyForMilestone(UpsightMilestone.StarterPack));

		// The delayed show adds nothing at 2.9 s and shows the billboard by 3.1 s. Once
		// StarterPackUsed is true, the call adds no event.
		pack.ShowStarterPackHard(3f);
		Run(2.9f);
		Assert.Single(Upsight.ShownBillboards);
		Run(0.2f);
		Assert.Equal(2, Upsight.ShownBillboards.Count);
		Assert.Equal(2, EventNames().Count);

		GameState.Get().StarterPackUsed = true;
		pack.ShowStarterPackHard(0f);
		Run(1f);
		Assert.Equal(2, EventNames().Count);
	}

	[Fact]
	public void TimedOfferTellsWhyItIsNotShown()
	{
		UpsightTimedOffer offer = Controller.timedOffer;
		offer.CheckForOffer();
		Assert.Equal("Offer Inactive", Status);

		SetTimedOffer(true, 24, TimeSpan.FromDays(3));
		StarterPackButton.SetActive(true);
		offer.CheckForOffer();
		Assert.Equal("Starter pack active", Status);

		StarterPackButton.SetActive(false);
		HospitalAreasMapController.Map.VisitingMode = true;
		offer.CheckForOffer();
		Assert.Equal("Visiting or map not loaded", Status);

		HospitalAreasMapController.Map.VisitingMode = false;
		HospitalAreasMapController map = HospitalAreasMapController.Map;
		HospitalAreasMapController.Map = null;
		offer.CheckForOffer();
		Assert.Equal("Visiting or map not loaded", Status);

		HospitalAreasMapController.Map = map;
		Upsight.RecordedMilestones.Clear();
		offer.CheckForOffer();
		Assert.Equal("No content for campaign", Status);
		Assert.Equal(new[] { "timed_offer" }, Upsight.RecordedMilestones);

		ReadyTimedOfferContent();
		// A 24-hour offer does not fit in a campaign ending in 23 hours, so the button stays
		// hidden.
		SetTimedOffer(true, 24, TimeSpan.FromHours(23));
		offer.CheckForOffer();
		Assert.Equal("No time for offer", Status);
		Assert.False(TimedOfferButton.activeSelf);
	}

	[Fact]
	public void TimedOfferShowsItsCountdownUntilBought()
	{
		ReadyTimedOfferContent();
		SetTimedOffer(true, 2, TimeSpan.FromDays(1));
		// With a 2-hour duration the stored end date is about 7200 s ahead, and the timer text
		// counts down in hours and minutes.
		Run(45);
		Assert.Equal("OFFER ACTIVE!", Status);
		Assert.True(TimedOfferButton.activeSelf);
		Assert.InRange(GameState.Get().timedOfferEndDate - ServerTime.UnixTime(DateTime.UtcNow), 7100, 7200);

		UIController.get.timedOfferTimerText.text = string.Empty;
		Run(0.3f);
		Assert.Contains(UIController.get.timedOfferTimerText.text, new[] { "1h 59m", "2h 0m" });

		GameState.Get().timedOfferEndDate -= 100;
		// Purchase hides the button, and the next check reports it as purchased instead of showing
		// it again.
		Controller.timedOffer.ReportPurchased();
		Assert.False(TimedOfferButton.activeSelf);
		Run(45);
		Assert.Equal("Offer already purchased", Status);
		Assert.False(TimedOfferButton.activeSelf);
	}

	[Fact]
	public void TimedOfferHidesAtZero()
	{
		ReadyTimedOfferContent();
		// A zero duration still shows the button on the check, and the timer hides it within 0.4
		// s.
		SetTimedOffer(true, 0, TimeSpan.FromDays(1));
		Controller.timedOffer.CheckForOffer();
		Assert.True(TimedOfferButton.activeSelf);

		Run(0.4f);
		Assert.False(TimedOfferButton.activeSelf);
	}

	[Fact]
	public void TimedOfferVGPShowsTheBillboardAndChecksAgain()
	{
		ReadyTimedOfferContent();
		// Pressing the button shows the timed_offer billboard and checks again. Because
		// timed_offer_active was never set, the status ends as Offer Inactive.
		Press(TimedOfferButton);

		Assert.Equal(new[] { "funnel.iap_vgp.1.VGPOpen" }, EventNames());
		Assert.Equal(new[] { "timed_offer" }, Upsight.ShownBillboards);
		Assert.Equal("Offer Inactive", Status);
	}

	[Fact]
	public void DebugPanelShowsTheOfferSettingsAndItsButtonsWork()
	{
		var panel = Find<UpsightTestObjects>("UpsightTestObjects");
		SetTimedOffer(true, 24, TimeSpan.Zero);
		// UpsightEventListener.test is a static member that changes what the debug panel displays,
		// so it is set back to 0 at the end.
		UpsightEventListener.test = 1;
		Host.RunFrame();
		Assert.Equal(Color.yellow, panel.isAvailable.color);
		Assert.Equal(Color.green, panel.indicator2.color);
		Assert.Equal("True", panel.offerActiveText.text);
		Assert.Equal("24h", panel.offerDurationText.text);
		Assert.Equal(Upsight.getManagedInt("timed_offer_end_date").ToString(), panel.offerEndDateText.text);

		Upsight.AddCampaign("timed_offer");
		// The panel's buttons call the controller; after ReportMilestone makes content ready,
		// isAvailable turns green.
		Press(GameObject.Find("ReportMilestone"));
		UpsightEventListener.test = 2;
		Host.RunFrame();
		Assert.Equal(Color.green, panel.isAvailable.color);
		Assert.Equal(Color.red, panel.indicator2.color);

		Press(GameObject.Find("PrepareBillboard"));
		Assert.Equal(new[] { "timed_offer" }, Upsight.ShownBillboards);
		Press(GameObject.Find("UnregisterForPush"));
		Assert.False(Upsight.PushRegistered);
		Press(GameObject.Find("RegisterForPush"));
		Assert.True(Upsight.PushRegistered);
		UpsightEventListener.test = 0;
	}
}
