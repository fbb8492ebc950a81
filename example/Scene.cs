using Hospital;
using IsoEngine;
using SimpleUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the engine's scene file: creates the scene's objects and components with the
/// references a scene would set, under a root that is switched on once everything is in place.
/// </summary>
public static class Scene
{
	public static GameObject Build()
	{
		var root = new GameObject("Scene");
		root.SetActive(false);

		GameObject upsight = Child(root, "UpsightController");
		UpsightController upsightController = upsight.AddComponent<UpsightController>();
		upsightController.timedOffer = upsight.AddComponent<UpsightTimedOffer>();
		upsightController.starterPack = upsight.AddComponent<UpsightStarterPack>();

		GameObject ui = Child(root, "UI");
		UIController uiController = ui.AddComponent<UIController>();
		uiController.starterPackButton = Child(ui, "StarterPackButton", typeof(Button));
		uiController.starterPackButton.SetActive(false);
		uiController.timedOfferButton = Child(ui, "TimedOfferButton", typeof(Button));
		uiController.timedOfferButton.SetActive(false);
		uiController.timedOfferTimerText = Child(uiController.timedOfferButton, "Timer", typeof(Text)).GetComponent<Text>();

		GameObject panel = Child(root, "UpsightTestObjects");
		UpsightTestObjects testObjects = panel.AddComponent<UpsightTestObjects>();
		testObjects.isAvailable = Child(panel, "IsAvailable", typeof(Image)).GetComponent<Image>();
		testObjects.indicator1 = Child(panel, "Indicator1", typeof(Image)).GetComponent<Image>();
		testObjects.indicator2 = Child(panel, "Indicator2", typeof(Image)).GetComponent<Image>();
		testObjects.offerEndDateText = Child(panel, "OfferEndDate", typeof(Text)).GetComponent<Text>();
		testObjects.offerDurationText = Child(panel, "OfferDuration", typeof(Text)).GetComponent<Text>();
		testObjects.offerActiveText = Child(panel, "OfferActive", typeof(Text)).GetComponent<Text>();
		Child(panel, "TimedOfferStatus", typeof(Text));

		UpsightButtonLogger buttonLogger = Child(ui, "SettingsButton", typeof(Button)).AddComponent<UpsightButtonLogger>();
		buttonLogger.popUpName = "main";
		buttonLogger.buttonName = "settings";
		UpsightToggleLogger toggleLogger = Child(ui, "MusicToggle", typeof(Toggle)).AddComponent<UpsightToggleLogger>();
		toggleLogger.popUpName = "settings";
		toggleLogger.buttonName = "music";

		GameObject references = Child(root, "ReferenceHolder");
		ReferenceHolder referenceHolder = references.AddComponent<ReferenceHolder>();
		referenceHolder.giftSystem = Child(ui, "GiftSystem").AddComponent<GiftSystem>();
		referenceHolder.giftSystem.particleSprites = new[] { new Sprite { name = "coin" }, new Sprite { name = "diamond" } };
		referenceHolder.dailyQuestController = references.AddComponent<DailyQuestController>();

		referenceHolder.engine = Child(root, "Engine").AddComponent<EngineController>();
		referenceHolder.engine.MainCamera = Child(referenceHolder.engine.gameObject, "MainCamera").AddComponent<CameraController>();
		Child(root, "Resources").AddComponent<ResourcesHolder>();
		Child(root, "Sounds").AddComponent<SoundsController>();

		GameObject map = Child(root, "Map");
		HospitalAreasMapController mapController = map.AddComponent<HospitalAreasMapController>();
		map.AddComponent<VisitingController>();
		map.AddComponent<MedicineBadgeHintsController>();
		Place<DoctorRoom>(mapController, "BlueDoc", new Vector3(4, 0, 2));
		Place<MedicineProductionMachine>(mapController, "ElixirLab", new Vector3(10, 0, 6));
		Place<ProbeTable>(mapController, "ProbTab", new Vector3(-3, 0, 8));

		GameObject tutorial = Child(ui, "TutorialUI");
		TutorialUIController tutorialUI = tutorial.AddComponent<TutorialUIController>();
		tutorialUI.currentStep = new TutorialStep { tag = StepTag.FreePlay };
		tutorialUI.tutorialScreen = Child(tutorial, "TutorialScreen");
		tutorialUI.indicator = Child(tutorial, "Indicator", typeof(Image));
		tutorialUI.hintUI = Child(tutorial, "HintUI");
		tutorialUI.hintUIText = Child(tutorialUI.hintUI, "HintName", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		foreach (GameObject closed in new[] { tutorialUI.tutorialScreen, tutorialUI.indicator, tutorialUI.hintUI }) closed.SetActive(false);

		GameObject drawer = Child(ui, "Drawer", typeof(ScrollRect));
		uiController.drawer = drawer.AddComponent<UIDrawerController>();
		uiController.drawer.scrollRect = drawer.GetComponent<ScrollRect>();
		foreach (ShopRoomInfo room in mapController.drawerDatabase.objects)
		{
			DrawerItem item = Child(drawer, "Item " + room.Tag, typeof(RectTransform), typeof(Image)).AddComponent<DrawerItem>();
			item.image = item.GetComponent<Image>();
			item.info.infos = room;
			uiController.drawer.AllDrawerItems.Add(new UIDrawerController.DrawerRotationItem { drawerItem = item });
		}
		drawer.SetActive(false);
		uiController.hovers = new[] { Child(ui, "BuildingHover") };
		uiController.hovers[0].SetActive(false);

		HintsController hints = Child(ui, "Hints").AddComponent<HintsController>();
		hints.hintButton = Child(ui, "HintButton", typeof(Button), typeof(Animator));
		hints.hintIconImage = Child(hints.hintButton, "Icon", typeof(Image)).GetComponent<Image>();
		hints.hintCureIcon = Child(hints.hintButton, "CureIcon", typeof(Image));
		Child(hints.hintButton, "Label", typeof(TextMeshProUGUI));
		hints.hintTutorialArrow = Child(ui, "HintArrow", typeof(Image)).AddComponent<HintTutorialArrow>();
		hints.buttonIcons = new System.Collections.Generic.List<Sprite>();
		foreach (string icon in new[] { "doctor", "coin", "patient", "medicine", "building" })
			hints.buttonIcons.Add(new Sprite { name = icon });

		Child(root, "GameLoader").AddComponent<GameLoader>();

		root.SetActive(true);
		return root;
	}

	private static T Place<T>(HospitalAreasMapController map, string tag, Vector3 position) where T : RotatableObject
	{
		T placed = Child(map.gameObject, tag).AddComponent<T>();
		placed.Tag = tag;
		placed.transform.position = position;
		map.placedObjects.Add(placed);
		return placed;
	}

	private static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
