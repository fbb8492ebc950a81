/*
 * Builds the game's object tree under one root and wires the references, click listeners and
 * private fields that its components read. Build hangs each subsystem under the root through
 * Child. It leaves pop-ups, buttons, the drawer and the tutorial pieces switched off so they start
 * closed. It hands the pop-up layer, the shop and the other players' offers to private helpers,
 * and fills private serialized fields by reflection in SetField. Order matters: the shop and the
 * offers pop-up are placed beside the pharmacy pop-up, so BuildPopups must run before them.
 */
using Hospital;
using IsoEngine;
using SimpleUI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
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
		// Deactivated before any child exists, because components added to objects that are
		// inactive in the hierarchy get no Awake or OnEnable until activation, so the assignments
		// below all land before any of them runs.
		root.SetActive(false);

		GameObject upsight = Child(root, "UpsightController");
		UpsightController upsightController = upsight.AddComponent<UpsightController>();
		// Both offer components share the controller's object, and the button listeners further
		// down bind to these exact instances, so these lines must come first.
		upsightController.timedOffer = upsight.AddComponent<UpsightTimedOffer>();
		upsightController.starterPack = upsight.AddComponent<UpsightStarterPack>();

		GameObject ui = Child(root, "UI");
		UIController uiController = ui.AddComponent<UIController>();
		uiController.starterPackButton = Child(ui, "StarterPackButton", typeof(Button));
		// Both offer buttons start hidden.
		uiController.starterPackButton.SetActive(false);
		uiController.timedOfferButton = Child(ui, "TimedOfferButton", typeof(Button));
		uiController.timedOfferButton.SetActive(false);
		// The timer text is a child of the timed offer button, so hiding the button hides the
		// timer as well.
		uiController.timedOfferTimerText = Child(uiController.timedOfferButton, "Timer", typeof(Text)).GetComponent<Text>();
		// AddListener takes ShowVGP bound to the component made above, so a click calls it on that
		// instance.
		uiController.timedOfferButton.GetComponent<Button>().onClick.AddListener(upsightController.timedOffer.ShowVGP);
		uiController.starterPackButton.GetComponent<Button>().onClick.AddListener(upsightController.starterPack.ShowVGP);

		GameObject panel = Child(root, "UpsightTestObjects");
		UpsightTestObjects testObjects = panel.AddComponent<UpsightTestObjects>();
		// The panel's images and texts go into public fields of UpsightTestObjects; the status
		// text below is created without a stored reference.
		testObjects.isAvailable = Child(panel, "IsAvailable", typeof(Image)).GetComponent<Image>();
		testObjects.indicator1 = Child(panel, "Indicator1", typeof(Image)).GetComponent<Image>();
		testObjects.indicator2 = Child(panel, "Indicator2", typeof(Image)).GetComponent<Image>();
		testObjects.offerEndDateText = Child(panel, "OfferEndDate", typeof(Text)).GetComponent<Text>();
		testObjects.offerDurationText = Child(panel, "OfferDuration", typeof(Text)).GetComponent<Text>();
		testObjects.offerActiveText = Child(panel, "OfferActive", typeof(Text)).GetComponent<Text>();
		Child(panel, "TimedOfferStatus", typeof(Text));
		// Each test button calls one UpsightTestObjects method on click.
		Child(panel, "ReportMilestone", typeof(Button)).GetComponent<Button>().onClick.AddListener(testObjects.ButtonReportMilestone);
		Child(panel, "PrepareBillboard", typeof(Button)).GetComponent<Button>().onClick.AddListener(testObjects.ButtonPrepareBillboard);
		Child(panel, "RegisterForPush", typeof(Button)).GetComponent<Button>().onClick.AddListener(testObjects.ButtonRegisterForPush);
		Child(panel, "UnregisterForPush", typeof(Button)).GetComponent<Button>().onClick.AddListener(testObjects.ButtonUnregisterForPush);

		// The logger sits on the button's own object; popUpName and buttonName are plain strings
		// set right after.
		UpsightButtonLogger buttonLogger = Child(ui, "SettingsButton", typeof(Button)).AddComponent<UpsightButtonLogger>();
		buttonLogger.popUpName = "main";
		buttonLogger.buttonName = "settings";
		UpsightToggleLogger toggleLogger = Child(ui, "MusicToggle", typeof(Toggle)).AddComponent<UpsightToggleLogger>();
		toggleLogger.popUpName = "settings";
		toggleLogger.buttonName = "music";

		GameObject references = Child(root, "ReferenceHolder");
		ReferenceHolder referenceHolder = references.AddComponent<ReferenceHolder>();
		// The gift system hangs under the UI object but is reached through the reference holder.
		referenceHolder.giftSystem = Child(ui, "GiftSystem").AddComponent<GiftSystem>();
		// CreateGiftParticleUI falls back to particleSprites[(int)giftType] when no sprite is
		// passed, so this order must follow the GiftType values: a type with value 1 gets the
		// sprite named diamond, and a value of 2 or more is out of range.
		referenceHolder.giftSystem.particleSprites = new[] { new Sprite { name = "coin" }, new Sprite { name = "diamond" } };
		// Added to the holder's own object rather than a child; its Update adds each frame's
		// deltaTime to currentDayTime.
		referenceHolder.dailyQuestController = references.AddComponent<DailyQuestController>();

		referenceHolder.engine = Child(root, "Engine").AddComponent<EngineController>();
		// The camera is a child of the engine object, so it moves and switches on and off with it.
		referenceHolder.engine.MainCamera = Child(referenceHolder.engine.gameObject, "MainCamera").AddComponent<CameraController>();
		ResourcesHolder resources = Child(root, "Resources").AddComponent<ResourcesHolder>();
		// One sprite per medicine, in the order of HospitalData.Medicines and named after each;
		// ConvertAll returns a list, hence ToArray.
		resources.cureSprites = HospitalData.Medicines.ConvertAll(m => new Sprite { name = m.Name }).ToArray();
		referenceHolder.Pharmacy = Child(root, "Pharmacy").AddComponent<Pharmacy>();
		MessageController messages = Child(ui, "Messages").AddComponent<MessageController>();
		messages.messageText = Child(messages.gameObject, "Message", typeof(Text)).GetComponent<Text>();
		messages.messageText.gameObject.SetActive(false);
		Child(root, "Sounds").AddComponent<SoundsController>();

		GameObject map = Child(root, "Map");
		// The visiting and badge-hint controllers share the map object with its controller.
		HospitalAreasMapController mapController = map.AddComponent<HospitalAreasMapController>();
		map.AddComponent<VisitingController>();
		map.AddComponent<MedicineBadgeHintsController>();
		// Place puts each object under the map and also adds it to the map's placedObjects.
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
		// The lambda captures tutorialUI, so the close button hides whatever hintUI holds at the
		// moment of the click.
		Child(tutorialUI.hintUI, "Close", typeof(Button)).GetComponent<Button>().onClick.AddListener(() => tutorialUI.hintUI.SetActive(false));
		// Screen, indicator and hint UI start closed; the hint's children were made first and are
		// hidden along with it.
		foreach (GameObject closed in new[] { tutorialUI.tutorialScreen, tutorialUI.indicator, tutorialUI.hintUI }) closed.SetActive(false);
		GameObject arrow = Child(tutorial, "TutorialArrow", typeof(CanvasGroup), typeof(Image));
		// canvasGroup is private, so it is set by reflection to the CanvasGroup that Child added
		// above.
		SetField(arrow.AddComponent<TutorialArrowVisibilityController>(), "canvasGroup", arrow.GetComponent<CanvasGroup>());

		GameObject drawer = Child(ui, "Drawer", typeof(ScrollRect));
		uiController.drawer = drawer.AddComponent<UIDrawerController>();
		uiController.drawer.scrollRect = drawer.GetComponent<ScrollRect>();
		// One drawer item per entry of drawerDatabase.objects as the list stands at build time; an
		// entry tagged X gives an object named "Item X". The room goes into info.infos, which
		// info's inline initializer keeps from being null.
		foreach (ShopRoomInfo room in mapController.drawerDatabase.objects)
		{
			DrawerItem item = Child(drawer, "Item " + room.Tag, typeof(RectTransform), typeof(Image)).AddComponent<DrawerItem>();
			item.image = item.GetComponent<Image>();
			item.info.infos = room;
			// Each item is also wrapped in a DrawerRotationItem in the drawer's AllDrawerItems.
			uiController.drawer.AllDrawerItems.Add(new UIDrawerController.DrawerRotationItem { drawerItem = item });
		}
		drawer.SetActive(false);
		// hovers holds one BuildingHover object, which starts hidden.
		uiController.hovers = new[] { Child(ui, "BuildingHover") };
		uiController.hovers[0].SetActive(false);

		// Must run before the next lines: BuildShop and BuildOtherOffers reach the pop-up layer
		// through uiController.PharmacyPopUp, which is null until BuildPopups sets it.
		BuildPopups(ui, uiController);
		// Passing the pharmacy pop-up's parent puts the shop among the other pop-ups, where Fade
		// looks for the topmost open one.
		Child(root, "IAP").AddComponent<IAPController>().addCurrencyPopUp = BuildShop(uiController.PharmacyPopUp.transform.parent.gameObject);
		GameObject ads = Child(root, "Ads");
		ads.AddComponent<AdsController>();
		ads.AddComponent<UnityAdsController>();
		Child(root, "BundleManager").AddComponent<BundleManager>();
		// The Prefabs object is switched off inside BuildOtherOffers.
		BuildOtherOffers(uiController.PharmacyPopUp, Child(root, "Prefabs"));

		HintsController hints = Child(ui, "Hints").AddComponent<HintsController>();
		// The hint button carries a Button and an Animator, and a click calls hints.Open.
		hints.hintButton = Child(ui, "HintButton", typeof(Button), typeof(Animator));
		hints.hintButton.GetComponent<Button>().onClick.AddListener(hints.Open);
		hints.hintIconImage = Child(hints.hintButton, "Icon", typeof(Image)).GetComponent<Image>();
		hints.hintCureIcon = Child(hints.hintButton, "CureIcon", typeof(Image));
		Child(hints.hintButton, "Label", typeof(TextMeshProUGUI));
		hints.hintTutorialArrow = Child(ui, "HintArrow", typeof(Image)).AddComponent<HintTutorialArrow>();
		hints.buttonIcons = new System.Collections.Generic.List<Sprite>();
		foreach (string icon in new[] { "doctor", "coin", "patient", "medicine", "building" })
			hints.buttonIcons.Add(new Sprite { name = icon });

		// The view's four buttons call the presenter's matching methods.
		SampleView view = Child(ui, "SampleView").AddComponent<SampleView>();
		view.CoinsText = Child(view.gameObject, "Coins", typeof(Text)).GetComponent<Text>();
		view.DiamondsText = Child(view.gameObject, "Diamonds", typeof(Text)).GetComponent<Text>();
		SamplePresenter presenter = Child(ui, "SamplePresenter").AddComponent<SamplePresenter>();
		Child(view.gameObject, "CoinsPlus", typeof(Button)).GetComponent<Button>().onClick.AddListener(presenter.CoinsPlusButton);
		Child(view.gameObject, "CoinsMinus", typeof(Button)).GetComponent<Button>().onClick.AddListener(presenter.CoinsMinusButton);
		Child(view.gameObject, "DiamondsPlus", typeof(Button)).GetComponent<Button>().onClick.AddListener(presenter.DiamondsPlusButton);
		Child(view.gameObject, "DiamondsMinus", typeof(Button)).GetComponent<Button>().onClick.AddListener(presenter.DiamondsMinusButton);
		CurrencyCountersPresenter counters = Child(ui, "CurrencyCounters").AddComponent<CurrencyCountersPresenter>();
		// coinCounter and diamondCounter are private, so SetField assigns them.
		SetField(counters, "coinCounter", Child(counters.gameObject, "CoinCounter", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
		SetField(counters, "diamondCounter", Child(counters.gameObject, "DiamondCounter", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

		// GameLoader.Start calls currencyCounters.Initialize, so this reference must be set before
		// the root is activated.
		Child(root, "GameLoader").AddComponent<GameLoader>().currencyCounters = counters;

		// Activation wakes the tree. Awake and OnEnable run now and set singletons such as
		// AdsController.instance, BundleManager.Instance and Fade's instance. Start methods such
		// as GameLoader's run later, before each component's first Update.
		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// Fills the pop-up layer: a MainUI object, then a Popups object holding the Fade component,
	/// the fade image and one closed pop-up per UIController field.
	/// </summary>
	private static void BuildPopups(GameObject ui, UIController uiController)
	{
		uiController.mainUI = Child(ui, "MainUI");
		GameObject popups = Child(ui, "Popups");
		Fade fade = popups.AddComponent<Fade>();
		// The fade image is the first child of Popups, and the pop-ups follow it. Fade takes the
		// last active sibling with a UIElement as the top one, so creation order decides which
		// open pop-up is top, unless one is moved, as BillboardAdPopUp.Open does with onTop. With
		// only Pharmacy open, Fade moves the image last, reads Pharmacy's index (now 1) and puts
		// the image at 1, just beneath it.
		fade.fadeImage = Child(popups, "Fade", typeof(Image));
		fade.fadeImage.SetActive(false);
		uiController.PatientCard = Popup<UIElement>(popups, UIElement.UIElementType.PatientCard);
		uiController.PharmacyPopUp = Popup<UIElement>(popups, UIElement.UIElementType.Pharmacy);
		uiController.GlobalOffersPopUp = Popup<UIElement>(popups, UIElement.UIElementType.GlobalOffers);
		uiController.bubbleBoyMinigameUI = Popup<UIElement>(popups, UIElement.UIElementType.BubbleBoyMinigame);
		uiController.bubbleBoyEntryOverlayUI = Popup<UIElement>(popups, UIElement.UIElementType.BubbleBoyEntryOverlay);
		uiController.EpidemyOffPopUp = Popup<UIElement>(popups, UIElement.UIElementType.EpidemyOff);
		uiController.hospitalSignPopup = Popup<UIElement>(popups, UIElement.UIElementType.HospitalSign);
		uiController.casesPopUpController = Popup<UIElement>(popups, UIElement.UIElementType.Cases);
		uiController.BuyResourcesPopUp = Popup<UIElement>(popups, UIElement.UIElementType.BuyResources);
		uiController.ReplaceDailyTaskPopup = Popup<UIElement>(popups, UIElement.UIElementType.ReplaceDailyTask);
		uiController.DailyQuestPopUpUI = Popup<UIElement>(popups, UIElement.UIElementType.DailyQuest);
		uiController.vIPPopUp = Popup<UIElement>(popups, UIElement.UIElementType.VIP);
		uiController.InfoPopUp = Popup<UIElement>(popups, UIElement.UIElementType.Info);
		uiController.breastCancerPopup = Popup<UIElement>(popups, UIElement.UIElementType.BreastCancer);
		uiController.BillboardAdPopUp = Popup<BillboardAdPopUp>(popups, UIElement.UIElementType.BillboardAd);
		// Both content objects start active; ShowBeforeAdContentCoin and ShowNoVideoContentCoin
		// each leave exactly one of them on.
		uiController.BillboardAdPopUp.beforeAdContent = Child(uiController.BillboardAdPopUp.gameObject, "BeforeAdContent");
		uiController.BillboardAdPopUp.noVideoContent = Child(uiController.BillboardAdPopUp.gameObject, "NoVideoContent");
		uiController.StorageFullPopUp = Popup<UIElement>(popups, UIElement.UIElementType.StorageFull);
	}

	/// <summary>
	/// Other players' pharmacy offers: the pop-up with the pharmacy's button that opens it, the offer
	/// card it copies (kept under an inactive root, as a prefab is) and what the backend holds.
	/// </summary>
	private static void BuildOtherOffers(UIElement pharmacy, GameObject prefabs)
	{
		// Made as a sibling of the pharmacy pop-up, so the fade can sit beneath it too.
		OtherOffersPopUp offers = Popup<OtherOffersPopUp>(pharmacy.transform.parent.gameObject, UIElement.UIElementType.OtherOffers);
		// The button that opens it lives inside the pharmacy pop-up.
		Child(pharmacy.gameObject, "OtherOffers", typeof(Button)).GetComponent<Button>().onClick.AddListener(offers.Open);
		offers.OffersPerPage = 12;
		offers.ScrollPanel = Child(offers.gameObject, "Scroll", typeof(ScrollRect)).GetComponent<ScrollRect>();
		offers.content = Child(offers.ScrollPanel.gameObject, "Content", typeof(RectTransform)).transform;
		Button refresh = Child(offers.gameObject, "Refresh", typeof(Button)).GetComponent<Button>();
		Button speedUp = Child(offers.gameObject, "SpeedUp", typeof(Button)).GetComponent<Button>();
		refresh.onClick.AddListener(offers.SpeedUpAndRefresh);
		speedUp.onClick.AddListener(offers.SpeedUp);
		// These two private fields take the GameObjects, not the Button components.
		SetField(offers, "PageRefreshButton", refresh.gameObject);
		SetField(offers, "PageRefreshSpeedUpButton", speedUp.gameObject);
		Child(offers.gameObject, "Back", typeof(Button)).GetComponent<Button>().onClick.AddListener(offers.ReturnToPharmacy);
		Child(offers.gameObject, "Close", typeof(Button)).GetComponent<Button>().onClick.AddListener(offers.Exit);
		SetField(offers, "counter", Child(offers.gameObject, "Counter", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());

		// Switched off before the card is made, so the card's components don't wake here, while
		// the card's own activeSelf stays true and any copy of it is active.
		prefabs.SetActive(false);
		GameObject card = Child(prefabs, "OtherPlayerOffer", typeof(RectTransform), typeof(Button), typeof(Image));
		Child(card, "Frame", typeof(Image));
		Child(card, "Seller", typeof(TextMeshProUGUI));
		Child(card, "CureName", typeof(TextMeshProUGUI));
		Child(card, "CureBackground", typeof(Image));
		Child(card, "CureIcon", typeof(Image));
		Child(card, "Amount", typeof(TextMeshProUGUI));
		// PriceText is nested inside Price, not a direct child of the card.
		Child(Child(card, "Price", typeof(Image)), "PriceText", typeof(TextMeshProUGUI));
		Child(card, "CoinIcon", typeof(Image));
		Child(card, "Glow", typeof(Image));
		Child(card, "Sold", typeof(Image));
		offers.OtherPlayerOffer = card;

		// The list belongs to the connector's shared Instance; clearing it first keeps a second
		// Build from stacking another three orders onto it.
		var backend = DynamoDBGalroren.PharmacyDynamoConnector.Instance.AdvertisedOrders;
		backend.Clear();
		backend.Add(new Pharmacy.PharmacyOrderAdvertised { ID = "o1", UserID = "player-17", medicine = HospitalData.BlueElixir, amount = 3, pricePerUnit = 40 });
		backend.Add(new Pharmacy.PharmacyOrderAdvertised { ID = "o2", UserID = "player-42", medicine = HospitalData.GreenMixture, amount = 1, pricePerUnit = 120, bought = true });
		backend.Add(new Pharmacy.PharmacyOrderAdvertised { ID = "o3", UserID = "player-5", medicine = HospitalData.EyeDrops, amount = 2, pricePerUnit = 75 });
	}

	/// <summary>
	/// The shop with its tabs, its coin, diamond and bundle panels and the cards on them.
	/// </summary>
	private static AddCurrencyPopUp BuildShop(GameObject popups)
	{
		AddCurrencyPopUp shop = Popup<AddCurrencyPopUp>(popups, UIElement.UIElementType.AddCurrency);
		GameObject shopObject = shop.gameObject;
		// backgroundTransform is private; Rect returns the new object's RectTransform.
		SetField(shop, "backgroundTransform", Rect(shopObject, "Background"));
		shop.popUpRect = Rect(shopObject, "PopUp");
		GameObject popUp = shop.popUpRect.gameObject;
		shop.titleRect = Rect(popUp, "Title");
		shop.CoinsTab = Rect(popUp, "CoinsTab", typeof(Image));
		shop.DiamondsTab = Rect(popUp, "DiamondsTab", typeof(Image));
		shop.BundlesTab = Rect(popUp, "BundlesTab", typeof(Image));
		shop.CoinsTabImage = shop.CoinsTab.GetComponent<Image>();
		shop.DiamondsTabImage = shop.DiamondsTab.GetComponent<Image>();
		shop.BundlesTabImage = shop.BundlesTab.GetComponent<Image>();
		shop.ActiveTab = new Sprite { name = "ActiveTab" };
		shop.DisabledTab = new Sprite { name = "DisabledTab" };
		// The three tab panels; scrollRects keeps their ScrollRects in the order coins, diamonds,
		// bundles.
		shop.Coins = Child(popUp, "Coins", typeof(ScrollRect));
		shop.Diamonds = Child(popUp, "Diamonds", typeof(ScrollRect));
		shop.Bundles = Child(popUp, "Bundles", typeof(ScrollRect));
		shop.scrollRects = new[] { shop.Coins.GetComponent<ScrollRect>(), shop.Diamonds.GetComponent<ScrollRect>(), shop.Bundles.GetComponent<ScrollRect>() };
		// grids has only two entries, coins then diamonds; the bundle panel uses the layout groups
		// built below instead.
		shop.grids = new[] { Child(shop.Coins, "Grid", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>(), Child(shop.Diamonds, "Grid", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>() };
		shop.coinAmountTexts = new TextMeshProUGUI[6];
		shop.coinPriceTexts = new TextMeshProUGUI[6];
		shop.diamondAmountsTexts = new TextMeshProUGUI[6];
		shop.diamondPriceTexts = new TextMeshProUGUI[6];
		shop.cardAnims = new Animator[12];
		// Twelve cards. Indices 0 to 5 are coin cards in grids[0] and 6 to 11 are diamond cards in
		// grids[1]; each reuses slot i % 6 of its own text arrays, while cardAnims keeps all
		// twelve. For i = 8 the card is DiamondCard2, fills diamond slot 2 and calls
		// PurchaseDiamondPackage(2).
		for (int i = 0; i < 12; i++)
		{
			bool coin = i < 6;
			GameObject card = Child((coin ? shop.grids[0] : shop.grids[1]).gameObject, (coin ? "CoinCard" : "DiamondCard") + (i % 6), typeof(Button), typeof(Animator));
			shop.cardAnims[i] = card.GetComponent<Animator>();
			(coin ? shop.coinAmountTexts : shop.diamondAmountsTexts)[i % 6] = Child(card, "Amount", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
			(coin ? shop.coinPriceTexts : shop.diamondPriceTexts)[i % 6] = Child(card, "Price", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
			// Copied into a local for each pass because lambdas capture variables, not values;
			// capturing i itself would make every card pass 12 once the loop has ended.
			int package = i % 6;
			// The cast gives the conditional operator a type, since two bare lambdas have none.
			card.GetComponent<Button>().onClick.AddListener(coin ? (UnityAction)(() => shop.PurchaseCoinPackage(package)) : () => shop.PurchaseDiamondPackage(package));
		}
		shop.buttonAnimPhone = new RuntimeAnimatorController { name = "ButtonPhone" };
		shop.buttonAnimTablet = new RuntimeAnimatorController { name = "ButtonTablet" };
		shop.exitRect = Rect(popUp, "Exit", typeof(Button));
		shop.exitRect.GetComponent<Button>().onClick.AddListener(shop.ButtonExit);
		shop.glowAndStripes = Child(popUp, "GlowAndStripes", typeof(Image));

		// The bundle panel is a vertical group of two horizontal rows, and its private fields are
		// filled by reflection.
		GameObject bundleContent = Child(shop.Bundles, "BundleContent", typeof(VerticalLayoutGroup));
		GameObject row1 = Child(bundleContent, "Row1", typeof(HorizontalLayoutGroup));
		GameObject row2 = Child(bundleContent, "Row2", typeof(HorizontalLayoutGroup));
		SetField(shop, "bundleContent", bundleContent);
		SetField(shop, "bundleContentRow1", row1.GetComponent<HorizontalLayoutGroup>());
		SetField(shop, "bundleContentRow2", row2.GetComponent<HorizontalLayoutGroup>());
		// Row one holds the video-for-coins and foundation buttons, each wired to the shop method
		// of the same name.
		shop.videoForCoins = Child(row1, "VideoForCoins", typeof(Button));
		shop.videoForCoinsReward = Child(shop.videoForCoins, "Reward", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		shop.breastCancer = Child(row1, "BreastCancerFoundation", typeof(Button));
		shop.videoForCoins.GetComponent<Button>().onClick.AddListener(shop.VideoForCoins);
		shop.breastCancer.GetComponent<Button>().onClick.AddListener(shop.BreastCancerFoundation);
		// Three super bundle cards in row two, each with a title and a content text.
		shop.superBundleCards = new SuperBundleUICard[3];
		for (int i = 0; i < 3; i++)
		{
			shop.superBundleCards[i] = Child(row2, "SuperBundleCard" + i, typeof(Button)).AddComponent<SuperBundleUICard>();
			shop.superBundleCards[i].titleText = Child(shop.superBundleCards[i].gameObject, "Title", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
			shop.superBundleCards[i].contentText = Child(shop.superBundleCards[i].gameObject, "Content", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		}
		// The TapjoyButtonManager sits directly under the shop object, outside PopUp.
		shop.tapjoyButtonManager = Child(shopObject, "Tapjoy").AddComponent<TapjoyButtonManager>();
		return shop;
	}

	private static T Popup<T>(GameObject popups, UIElement.UIElementType type) where T : UIElement
	{
		// Names the object after its type plus "PopUp", so Pharmacy gives PharmacyPopUp, and adds
		// a RectTransform before T.
		T popup = Child(popups, type + "PopUp", typeof(RectTransform)).AddComponent<T>();
		popup.uiElementType = type;
		// Pop-ups start closed, so Fade sees none of them as open.
		popup.gameObject.SetActive(false);
		return popup;
	}

	private static RectTransform Rect(GameObject parent, string name, params System.Type[] components)
	{
		// Appends RectTransform to the caller's types; Unity replaces the plain Transform with it,
		// which is why the cast below holds.
		var all = new System.Collections.Generic.List<System.Type>(components) { typeof(RectTransform) };
		return (RectTransform)Child(parent, name, all.ToArray()).transform;
	}

	/// <summary>
	/// Sets a private serialized field, as the engine does when it loads a scene.
	/// </summary>
	private static void SetField(object target, string field, object value)
	{
		// GetField doesn't find private fields declared on a base class; for such a field or a
		// wrong name it returns null, and SetValue then throws NullReferenceException.
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	private static T Place<T>(HospitalAreasMapController map, string tag, Vector3 position) where T : RotatableObject
	{
		// The object is named after its tag, and its Tag is set to the same string.
		T placed = Child(map.gameObject, tag).AddComponent<T>();
		placed.Tag = tag;
		// A world position; the map and the root both sit at the origin, so it equals the local
		// one.
		placed.transform.position = position;
		map.placedObjects.Add(placed);
		return placed;
	}

	private static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		// The GameObject constructor adds the listed components at once, so GetComponent finds
		// them right away.
		var child = new GameObject(name, components);
		// With worldPositionStays false the child keeps its local position, rotation and scale
		// instead of compensating for the parent; it is inactive in the hierarchy while any parent
		// is.
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
