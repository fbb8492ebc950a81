using Hospital;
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

		GameObject map = Child(root, "Map");
		map.AddComponent<HospitalAreasMapController>();
		map.AddComponent<VisitingController>();

		Child(root, "GameLoader").AddComponent<GameLoader>();

		root.SetActive(true);
		return root;
	}

	private static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
