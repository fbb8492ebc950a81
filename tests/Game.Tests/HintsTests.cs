/*
 * Checks the hint system inside the scene that SceneTest builds for each test, where the game's
 * start has already put one building hint, for the eye drops lab, in the list. Tests drive
 * HintsController by running frames, calling it directly or pressing its button. They then assert
 * on its hint list, its current hint, the button animator's IsVisible flag and the tutorial
 * indicator. The getters below look the singletons up on every use, so they reach the scene that
 * was just built. Store and Patient set medicine stock and patients directly, and the doctor,
 * patient and collect hints then read them.
 */
using System.Linq;
using Hospital;
using SimpleUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintsTests : SceneTest
{
	private static HintsController Hints { get { return HintsController.Get(); } }
	private static HospitalAreasMapController Map { get { return HospitalAreasMapController.Map; } }
	private static TutorialUIController Tutorial { get { return TutorialUIController.Instance; } }
	/// <summary>
	/// Whether the hint button is offered is read from its Animator's IsVisible flag.
	/// </summary>
	private static bool ButtonVisible { get { return Hints.hintButton.GetComponent<Animator>().GetBool("IsVisible"); } }
	/// <summary>
	/// The first probe table on the map; tests change what it produces, or take it off
	/// placedObjects, to switch doctor and collect hints on or off.
	/// </summary>
	private static ProbeTable Table { get { return Map.allProbeTableOnMap[0]; } }

	/// <summary>
	/// Overwrites the stored count of one medicine outright, so tests can set exact stock levels.
	/// </summary>
	private static void Store(MedicineRef medicine, int amount)
	{
		GameState.Get().medicineStorage[medicine] = amount;
	}

	/// <summary>
	/// Makes a patient object with a HospitalPatientAI, gives it the listed cures and adds it to
	/// MedicineBadgeHintsController's patients, the list Reset is later shown to empty; with no
	/// cures the patient needs nothing.
	/// </summary>
	private static HospitalCharacterInfo Patient(params MedicineRef[] cures)
	{
		HospitalCharacterInfo patient = new GameObject("Patient", typeof(HospitalPatientAI)).AddComponent<HospitalCharacterInfo>();
		patient.RequiredCures.AddRange(cures);
		MedicineBadgeHintsController.Get().patients.Add(patient);
		return patient;
	}

	[Fact]
	public void StartAddsTheBuildingHintAndOffersTheButtonTwelveSecondsLater()
	{
		BuildingHint hint = Assert.IsType<BuildingHint>(Assert.Single(Hints.hintList));
		Assert.Equal("EyeDropsLab", hint.activeObjectTag);
		// Run turns seconds into frames at 30 per second: after 12.9 s (387 frames) the button is
		// still hidden, and 0.5 s more (15 frames, 402 in all) shows it.
		Run(12.9f);
		Assert.False(ButtonVisible);
		Run(0.5f);
		Assert.True(ButtonVisible);
		Assert.Same(hint, Hints.currentHint);
		// Child 2 of the button carries its label, which reads BuildingRotatableObject for a
		// building hint, and the icon is the sprite named building.
		Assert.Equal("BuildingRotatableObject", Hints.hintButton.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("building", Hints.hintIconImage.sprite.name);
		Assert.True(Hints.hintTutorialArrow.gameObject.activeSelf);
	}

	[Fact]
	public void StartSkipsAPlacedOrLockedBuilding()
	{
		Hints.RemoveAllHints();
		// At level 0 no building hint is added; at level 1 none is added either once a
		// MedicineProductionMachine tagged EyeDropsLab is among the placed objects.
		GameState.Get().actualLevel = 0;
		Hints.StartUpdateHints();
		Assert.Empty(Hints.hintList);

		GameState.Get().actualLevel = 1;
		var lab = new GameObject("Lab").AddComponent<MedicineProductionMachine>();
		lab.Tag = "EyeDropsLab";
		Map.placedObjects.Add(lab);
		Hints.StartUpdateHints();
		Assert.Empty(Hints.hintList);
	}

	[Fact]
	public void ButtonWaitsForFreePlayWithNoHintUIAndTheArrowForNoHover()
	{
		// An open hint UI, and then an open tutorial screen, each keep the button hidden for 20 s
		// (600 frames), well past the 13.4 s by which it otherwise shows.
		Tutorial.hintUI.SetActive(true);
		Run(20);
		Assert.False(ButtonVisible);

		Tutorial.hintUI.SetActive(false);
		Tutorial.tutorialScreen.SetActive(true);
		Run(20);
		Assert.False(ButtonVisible);

		Tutorial.tutorialScreen.SetActive(false);
		// One blue elixir in stock is what enables a doctor queue hint, as
		// UpdatesReinitialiseHintsAndDropTheCurrentOneWhenItEnds shows.
		Store(HospitalData.BlueElixir, 1);
		Hints.currentHint = new DoctorQueueHint(HospitalData.BlueElixir, "BlueDoc");
		Hints.isHintArrowVisible = true;
		// While the first hover is open, the indicator stays hidden for 2 s; 1 s after the hover
		// closes it shows, so a hover delays the arrow rather than cancelling it.
		UIController.get.hovers[0].SetActive(true);
		Run(2);
		Assert.False(Tutorial.IsIndicatorVisible);
		UIController.get.hovers[0].SetActive(false);
		Run(1);
		Assert.True(Tutorial.IsIndicatorVisible);
	}

	[Fact]
	public void LoopStopsAboveLevelSevenOrWithHintsSwitchedOff()
	{
		// Level 8 for 1.1 s (33 frames) ends the loop: going back to level 1 does not bring the
		// button back within 20 s.
		GameState.Get().actualLevel = 8;
		Run(1.1f);
		GameState.Get().actualLevel = 1;
		Run(20);
		Assert.False(ButtonVisible);

		// The loop ended above, so it is restarted before the hint system is switched off for the
		// second case.
		Hints.StartUpdateHints();
		CampaignConfig.hintSystemEnabled = false;
		Run(1.1f);
		CampaignConfig.hintSystemEnabled = true;
		Run(20);
		Assert.False(ButtonVisible);
	}

	[Fact]
	public void AddHintSortsByPriorityAndSkipsVisitsAndDuplicatePatients()
	{
		Hints.RemoveAllHints();
		HospitalCharacterInfo patient = Patient(HospitalData.BlueElixir);
		var status = new PatientStatusHint(patient, PatientStatusHint.PatientStatus.Cured, "Bed");
		var queue = new DoctorQueueHint(HospitalData.BlueElixir, "BlueDoc");
		var building = new BuildingHint(HospitalData.EyeDropsLab);
		// Added as queue, status, duplicate status and building, the list ends as building,
		// status, queue: it stays in priority order, and the second status hint for the same
		// patient is dropped.
		Hints.AddHint(queue);
		Hints.AddHint(status);
		Hints.AddHint(new PatientStatusHint(patient, PatientStatusHint.PatientStatus.Cured, "Bed"));
		Hints.AddHint(building);
		Assert.Equal(new Hint[] { building, status, queue }, Hints.hintList);

		// A shown hint goes behind all unshown ones, so the new collect hint lands between status
		// and queue, and building moves to the end.
		building.showed = true;
		var collect = new CollectHint(HospitalData.BlueElixir);
		Hints.AddHint(collect);
		Assert.Equal(new Hint[] { status, collect, queue, building }, Hints.hintList);

		// In visiting mode AddHint adds nothing.
		Map.VisitingMode = true;
		Hints.AddHint(new BuildingHint(HospitalData.ElixirLab));
		Assert.Equal(4, Hints.hintList.Count);
	}

	[Fact]
	public void FirstEnabledHintRotatesThroughTheShownOnes()
	{
		Hints.RemoveAllHints();
		var a = new BuildingHint(HospitalData.EyeDropsLab);
		var b = new BuildingHint(HospitalData.ElixirLab);
		// The room costs 5000 coins against the 1000 the scene starts with, and the hint comes out
		// disabled, so it is never among the hints returned here.
		var off = new BuildingHint(new ShopRoomInfo { Tag = "GreenDoc", cost = 5000 });
		Hints.AddHint(a);
		Hints.AddHint(b);
		Hints.AddHint(off);
		Assert.False(off.isEnable);

		Assert.Same(a, Hints.GetFirstEnableHint());
		a.showed = true;
		Assert.Same(b, Hints.GetFirstEnableHint());
		// With both enabled hints shown, successive calls take turns: b, then a.
		b.showed = true;
		Assert.Same(b, Hints.GetFirstEnableHint());
		Assert.Same(a, Hints.GetFirstEnableHint());

		Hints.currentHint = a;
		// ResetHintAfterShow moves the current hint to the back of the list.
		Hints.ResetHintAfterShow();
		Assert.Same(a, Hints.hintList.Last());
		// EnableHintsWithTag turns on the hint whose tag matches, even though the room still costs
		// 5000.
		Hints.EnableHintsWithTag("GreenDoc");
		Assert.True(off.isEnable);
	}

	[Fact]
	public void RemoveHintRemovesEqualHintsOfEachTypeAndHidesTheCurrentOne()
	{
		Hints.RemoveAllHints();
		HospitalCharacterInfo patient = Patient(HospitalData.EyeDrops);
		Hint[] hints = {
			new CollectHint(HospitalData.GreenMixture), new DoctorMedicineHint(HospitalData.BlueElixir), new BuildingHint(HospitalData.EyeDropsLab),
			new PatientMedicineHint(HospitalData.EyeDrops, patient), new PatientStatusHint(patient, PatientStatusHint.PatientStatus.Cured, "Bed"),
			new CollectHint(HospitalData.GreenMixture) };
		foreach (Hint hint in hints) Hints.AddHint(hint);

		Hints.currentHint = hints[1];
		Hints.isHintArrowVisible = true;
		Tutorial.indicator.SetActive(true);
		// Removing the hint that is current clears currentHint and hides both the indicator, which
		// was active, and the button.
		Hints.RemoveHint(new DoctorMedicineHint(HospitalData.BlueElixir));
		Assert.Null(Hints.currentHint);
		Assert.False(Tutorial.IsIndicatorVisible);
		Assert.False(ButtonVisible);

		// Removal matches by equality within a type: a building hint built from the tag alone, a
		// patient medicine hint built from the patient alone and a status hint with equal fields
		// each match the hints added above.
		Hints.RemoveHint(new BuildingHint("EyeDropsLab"));
		Hints.RemoveHint(new PatientMedicineHint(patient));
		Hints.RemoveHint(new PatientStatusHint(patient, PatientStatusHint.PatientStatus.Cured, "Bed"));
		// With default arguments only one of the two equal GreenMixture collect hints goes,
		// leaving hints[5].
		Hints.RemoveHint(new CollectHint(HospitalData.GreenMixture));
		Assert.Equal(new[] { hints[5] }, Hints.hintList);
		Hints.AddHint(hints[0]);
		// Given 1 and true, the call removes both equal collect hints once hints[0] has been added
		// back.
		Hints.RemoveHint(new CollectHint(HospitalData.GreenMixture), 1, true);
		Assert.Empty(Hints.hintList);
	}

	[Fact]
	public void UpdatesReinitialiseHintsAndDropTheCurrentOneWhenItEnds()
	{
		Hints.RemoveAllHints();
		var queue = new DoctorQueueHint(HospitalData.BlueElixir, "BlueDoc");
		Hints.AddHint(queue);
		// With no blue elixir in stock the queue hint is disabled; UpdateHintsWithType reruns its
		// check after the stock is set to 1.
		Assert.False(queue.isEnable);
		Store(HospitalData.BlueElixir, 1);
		Hints.UpdateHintsWithType(HintType.DoctorQueue);
		Assert.True(queue.isEnable);

		Hints.currentHint = queue;
		// With true as the second argument, the update also clears currentHint, which was this
		// queue hint.
		Hints.UpdateHintsWithType(HintType.DoctorQueue, true);
		Assert.Null(Hints.currentHint);

		Hints.currentHint = queue;
		Store(HospitalData.BlueElixir, 0);
		// With the stock back at 0, the medicine-count update clears the current queue hint.
		Hints.UpdateAllHintsWithMedicineCount();
		Assert.Null(Hints.currentHint);
	}

	[Fact]
	public void OnlyDoctorHintsNeedingTheFewestMedicinesStayEnabledAndARemovedOneNoLongerCounts()
	{
		Hints.RemoveAllHints();
		var blue = new DoctorMedicineHint(HospitalData.BlueElixir);
		var yellow = new DoctorMedicineHint(HospitalData.YellowElixir);
		Hints.AddHint(blue);
		Hints.AddHint(yellow);
		Store(HospitalData.BlueElixir, 3);
		Store(HospitalData.YellowElixir, 1);
		// Stocks of 3 blue and 1 yellow: each hint counts its medicine (blue gets 3), and only the
		// hint with the lowest count, yellow, stays enabled.
		Hints.UpdateAllHintsWithMedicineCount();

		Assert.Equal(3, blue.medsCounter);
		Assert.False(blue.isEnable);
		Assert.True(yellow.isEnable);

		// Once yellow is removed its count no longer takes part, so blue, now the lowest, is
		// enabled.
		Hints.RemoveHint(new DoctorMedicineHint(HospitalData.YellowElixir));
		Hints.UpdateAllHintsWithMedicineCount();
		Assert.True(blue.isEnable);
	}

	[Fact]
	public void PatientStatusHintsGoWhenTheirCureIsNoLongerPossible()
	{
		Hints.RemoveAllHints();
		Store(HospitalData.BlueElixir, 1);
		var curable = new PatientStatusHint(Patient(HospitalData.BlueElixir), PatientStatusHint.PatientStatus.Cured, "Bed");
		var stuck = new PatientStatusHint(Patient(HospitalData.YellowElixir), PatientStatusHint.PatientStatus.Cured, "Bed");
		var stuckToo = new PatientStatusHint(Patient(HospitalData.GreenMixture), PatientStatusHint.PatientStatus.Cured, "Bed");
		var wrong = new PatientStatusHint(Patient(), PatientStatusHint.PatientStatus.Cured, "Bed");
		foreach (Hint hint in new[] { curable, stuck, stuckToo, wrong }) Hints.AddHint(hint);

		// With one blue elixir stored, the patients needing yellow elixir and green mixture are
		// dropped, while the curable patient and the one needing nothing stay.
		Hints.UpdateAllHintsWithPatientsStatus();
		Assert.Equal(new Hint[] { curable, wrong }, Hints.hintList);

		// Reset empties the hint list and the badge controller's patients, and clears the arrow
		// coroutine field.
		Hints.Reset();
		Assert.Empty(Hints.hintList);
		Assert.Empty(MedicineBadgeHintsController.Get().patients);
		Assert.Null(Hints.hintsArrowCorountine);
	}

	[Fact]
	public void BuildingAndCollectHintsFollowMoneyStorageAndTables()
	{
		var lab = new BuildingHint(HospitalData.EyeDropsLab);
		lab.Init();
		// With the starting 1000 coins the lab hint is enabled; after 900 are taken away, Init
		// turns it off.
		Assert.True(lab.isEnable);
		GameState.Get().AddResource(ResourceType.Coin, -900, UpsightEconomySource.UpsightBillboardReward, true);
		lab.Init();
		Assert.False(lab.isEnable);
		// A room priced at 30 diamonds, against the 20 the scene starts with, stays disabled.
		var paidInDiamonds = new BuildingHint(new ShopRoomInfo { Tag = "Vip", ShopTitle = "VIP", costInDiamonds = 30 });
		paidInDiamonds.Init();
		Assert.False(paidInDiamonds.isEnable);

		var coin = new GameObject("Coin").AddComponent<Collectable>();
		coin.icon = coin.gameObject.AddComponent<Image>();
		// A collectable whose icon is the gift system's first particle sprite makes a coin hint;
		// with any other sprite it is a medicine hint, which for room BlueDoc is named
		// MEDICINE/BLUE_ELIXIR.
		coin.icon.sprite = ReferenceHolder.Get().giftSystem.particleSprites[0];
		Assert.Equal(HintType.CoinWaitingForGet, new CollectHint(coin, "BlueDoc").hintType);
		coin.icon.sprite = new Sprite();
		var medicine = new CollectHint(coin, "BlueDoc");
		Assert.Equal(HintType.MedicineWaitingForGet, medicine.hintType);
		Assert.Equal("MEDICINE/BLUE_ELIXIR", medicine.hintName);

		// A collect hint for blue elixir is of the probe table type.
		var tableHint = new CollectHint(HospitalData.BlueElixir);
		Assert.Equal(HintType.ProbeTableWaitingForCollect, tableHint.hintType);
		Assert.True(tableHint.Init() && tableHint.isEnable);
		// With 50 yellow elixirs stored, Init still succeeds but leaves the hint disabled.
		Store(HospitalData.YellowElixir, 50);
		Assert.True(tableHint.Init());
		Assert.False(tableHint.isEnable);
		// The green mixture collect hint is enabled, and taking the table off the map makes the
		// table hint's Init fail.
		var machineHint = new CollectHint(HospitalData.GreenMixture);
		Assert.True(machineHint.Init() && machineHint.isEnable);
		Map.placedObjects.Remove(Table);
		Assert.False(tableHint.Init());
	}

	[Fact]
	public void DoctorHintsNeedLevelPrerequisitesAndAFreeProducer()
	{
		var blue = new DoctorMedicineHint(HospitalData.BlueElixir);
		// The blue doctor hint is enabled while the table is free, and off once the table produces
		// yellow elixir.
		Assert.True(blue.Init() && blue.isEnable);
		Table.producedElixir = HospitalData.YellowElixir;
		blue.Init();
		Assert.False(blue.isEnable);

		var green = new DoctorMedicineHint(HospitalData.GreenMixture);
		var elixirLab = (MedicineProductionMachine)Map.FindRotatableObject("ElixirLab");
		// For green mixture, a working elixir lab disables the hint until 2 blue elixirs are
		// stored; two green mixtures queued in the lab's production disable it again and set
		// medsCounter to 2.
		elixirLab.state = RotatableObject.State.working;
		green.Init();
		Assert.False(green.isEnable);
		Store(HospitalData.BlueElixir, 2);
		green.Init();
		Assert.True(green.isEnable);
		elixirLab.production.AddRange(new[] { HospitalData.GreenMixture, HospitalData.GreenMixture });
		green.Init();
		Assert.False(green.isEnable);
		Assert.Equal(2, green.medsCounter);

		// At level 7, Init fails outright.
		GameState.Get().actualLevel = 7;
		Assert.False(green.Init());

		var queue = new DoctorQueueHint(HospitalData.BlueElixir, "BlueDoc");
		// The queue hint is on for the BlueDoc room until its queue holds 3 patients.
		queue.Init();
		Assert.True(queue.isEnable);
		((DoctorRoom)Map.FindRotatableObject("BlueDoc")).patientsInQueue = 3;
		queue.Init();
		Assert.False(queue.isEnable);

		// Once the table produces nothing, the doctor hint points at it.
		var doctor = new DoctorHint(HospitalData.BlueElixir);
		Table.producedElixir = null;
		Assert.Same(Table, doctor.GetHintRotatable());
	}

	[Fact]
	public void PatientMedicineHintsCountWhatIsStillNeeded()
	{
		HospitalCharacterInfo patient = Patient(HospitalData.BlueElixir, HospitalData.GreenMixture);
		var blue = new PatientMedicineHint(HospitalData.BlueElixir, patient);
		// For a patient needing blue elixir and green mixture, the blue hint's Init fails once the
		// table produces blue elixir, and it still fails with one blue elixir in stock as well.
		Assert.True(blue.Init() && blue.isEnable);
		Table.producedElixir = HospitalData.BlueElixir;
		Assert.False(blue.Init());
		Store(HospitalData.BlueElixir, 1);
		Assert.False(blue.Init());

		var green = new PatientMedicineHint(HospitalData.GreenMixture, patient);
		// The green hint initialises but stays off until 2 blue elixirs are stored; a hint built
		// with no medicine fails Init.
		Assert.True(green.Init());
		Assert.False(green.isEnable);
		Store(HospitalData.BlueElixir, 2);
		green.Init();
		Assert.True(green.isEnable);
		Assert.False(new PatientMedicineHint(patient).Init());
	}

	[Fact]
	public void OpenShowsTheHintUIAndCountsTheHintAsShown()
	{
		// Pressed before the hint is offered, the button does nothing; after 14 s (420 frames) it
		// opens the hint UI with the lab's text and marks the hint shown.
		Press(Hints.hintButton);
		Assert.False(Tutorial.hintUI.activeSelf);
		Run(14);
		Press(Hints.hintButton);
		Assert.True(Tutorial.hintUI.activeSelf);
		Assert.Equal("ROOMS/EYE_DROPS_LAB", Tutorial.hintUIText.text);
		Assert.True(Hints.currentHint.showed);
	}

	[Fact]
	public void IndicatorPointsAtTheObjectAndMovesTheCamera()
	{
		Hints.RemoveAllHints();
		Store(HospitalData.BlueElixir, 1);
		var queue = new DoctorQueueHint(HospitalData.BlueElixir, "BlueDoc");
		Hints.AddHint(queue);
		Hints.currentHint = queue;
		// The indicator targets the BlueDoc room, and the camera heads for the room's position
		// plus (2, 0, 2) with padding 5, arriving within 1.1 s (33 frames).
		Hints.SetHintIndicator();

		GameObject room = Map.FindRotatableObject("BlueDoc").gameObject;
		Assert.Same(room, Tutorial.indicatorTarget);
		IsoEngine.CameraController camera = ReferenceHolder.Get().engine.MainCamera;
		Assert.Equal(room.transform.position + new Vector3(2, 0, 2), camera.destination);
		Assert.Equal(5f, camera.padding);
		Run(1.1f);
		Assert.Equal(camera.destination, camera.transform.position);

		// TryToHideIndicator hides the indicator and clears the current hint; with no drawer hint,
		// TryToHideHintForDrawer reports false.
		Hints.TryToHideIndicator();
		Assert.False(Tutorial.IsIndicatorVisible);
		Assert.Null(Hints.currentHint);
		Assert.False(Hints.TryToHideHintForDrawer());

		// At 2048 by 1536 the same indicator uses padding 7.
		Screen.width = 2048;
		Screen.height = 1536;
		Hints.currentHint = queue;
		Hints.SetHintIndicator();
		Assert.Equal(7f, camera.padding);
	}

	[Fact]
	public void AnUnplacedBuildingOpensTheDrawerOnItsBlinkingItem()
	{
		Run(14);
		// For a building not yet placed, the indicator opens the drawer scrolled to the end (x of
		// 1) and blinks its last item, which reaches scale 1.3 after 0.2 s (6 frames).
		Hints.SetHintIndicator();
		UIDrawerController drawer = UIController.get.drawer;
		Assert.True(drawer.gameObject.activeSelf);
		Assert.Equal(1f, drawer.scrollRect.normalizedPosition.x);
		Image item = drawer.AllDrawerItems.Last().drawerItem.image;
		Assert.Same(item, Tutorial.blinkingImage);
		Run(0.2f);
		Assert.Equal(1.3f, item.transform.localScale.x);

		// Hiding reports true, stops the blink, restores scale 1, clears the current hint and
		// hides the button.
		Assert.True(Hints.TryToHideHintForDrawer());
		Assert.Null(Tutorial.blinkingImage);
		Assert.Equal(1f, item.transform.localScale.x);
		Assert.Null(Hints.currentHint);
		Assert.False(ButtonVisible);
	}
}
