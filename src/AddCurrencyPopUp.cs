/*
 * Runs the in-game currency shop pop-up, which has three pages: coin offers, diamond offers and
 * bundles. Awake lays the pop-up out once for phone or tablet by setting rect sizes, tab scale,
 * grid constraints and animator controllers, and a coroutine rebuilds the bundle layout group over
 * two frames. Each Open variant refreshes package amounts and prices from IAPController, stores
 * one exit callback, and chooses the fade and hover flags for base.Open from whichever other
 * pop-ups are active. It then calls SetTab to show one page. Exit runs the stored callback and
 * checks the other pop-ups again to decide whether to restore a hidden pop-up or push this one
 * behind the rest.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;
using SimpleUI;

public class AddCurrencyPopUp : UIElement
{
	public GameObject Diamonds;
	public GameObject Coins;
	public GameObject Bundles;

	public RectTransform DiamondsTab;
	public RectTransform CoinsTab;
	public RectTransform BundlesTab;

	public Image DiamondsTabImage;
	public Image CoinsTabImage;
	public Image BundlesTabImage;

	public Sprite ActiveTab;
	public Sprite DisabledTab;

	/// <summary>
	/// Each of these four arrays is indexed 0 to 5, one entry per package, so UpdateAmountTexts and
	/// UpdatePrices need at least six elements in each.
	/// </summary>
	public TextMeshProUGUI[] coinAmountTexts;
	public TextMeshProUGUI[] coinPriceTexts;
	public TextMeshProUGUI[] diamondAmountsTexts;
	public TextMeshProUGUI[] diamondPriceTexts;

	public SuperBundleUICard[] superBundleCards;
	public GameObject videoForCoins;
	public GameObject breastCancer;

	[Header("Device specific layout refs")]
	public RectTransform popUpRect;
	public RectTransform titleRect;
	public GridLayoutGroup[] grids;
	public ScrollRect[] scrollRects;
	public Animator[] cardAnims;
	public RuntimeAnimatorController buttonAnimPhone;
	public RuntimeAnimatorController buttonAnimTablet;

	public RectTransform exitRect;
	public GameObject glowAndStripes;
	public TextMeshProUGUI videoForCoinsReward;

	/// <summary>
	/// When set, the purchase buttons add the package amount straight to GameState instead of
	/// starting a store purchase.
	/// </summary>
	public bool isTestBuild = false;

	/// <summary>
	/// Only one of onExit and onExitWithParam is set at a time, because each Open variant nulls the
	/// other.
	/// </summary>
	private OnEvent onExit;
	private OnEventWithParam onExitWithParam;

	/// <summary>
	/// UpdateTexts fills these arrays from IAPController; UpdateAmountTexts and test-build
	/// purchases read them, so both rely on an earlier Open.
	/// </summary>
	private int[] coinPackageAmounts;
	private int[] diamondPackageAmounts;

	[SerializeField] private RectTransform backgroundTransform;

	public TapjoyButtonManager tapjoyButtonManager;


	//Bundle UI
	[SerializeField] private GameObject bundleContent;
	/// <summary>
	/// ChangeUICoroutine switches the spacing of these rows between 115 and 8.
	/// </summary>
	[SerializeField] private HorizontalLayoutGroup bundleContentRow1;
	[SerializeField] private HorizontalLayoutGroup bundleContentRow2;

	private void Awake()
	{
		// The layout depends only on the device type, so it is set once here rather than on every
		// open.
		SetDeviceLayout();
	}

	private void OnEnable()
	{
		// Each activation counts one more pop-up view and marks the current purchase funnel as
		// VGP.
		UpsightController.IapPopUpCounter++;
		UpsightController.instance.ReportFunnelIAPVGP (UpsightFunnelStepIAPVGP.VGPOpen);
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.VGP;

		UpsightController.instance.PrepareBillboard (UpsightMilestone.IAPShopOpen, 0.5f);



		// On iPhone X the background is stretched 51 units past its anchors on both the left and
		// the right.
		if (ExtendedCanvasScaler.IsIphoneX ()) {
			backgroundTransform.offsetMin = new Vector2 (-51, 0);
			backgroundTransform.offsetMax = new Vector2 (51, 0);
		}

	}

	private void UpdateTexts()
	{
		// Prices and coin amounts are refreshed before the package arrays are fetched, so the
		// amounts read next are current.
		IAPController.instance.GetPrices ();
		IAPController.instance.UpdateCoinAmounts ();
		coinPackageAmounts = IAPController.instance.GetCoinPackageAmounts ();
		diamondPackageAmounts = IAPController.instance.GetDiamondPackageAmounts ();

		UpdateAmountTexts ();
	}

	public void UpdateAmountTexts()
	{
		// The package count is fixed at six per currency; fewer entries in an amount array or text
		// array throws IndexOutOfRangeException.
		for (int i = 0; i < 6; i++)
		{
			// Concatenating with an empty string turns the int into its decimal text, so 1200
			// becomes "1200".
			coinAmountTexts[i].text = coinPackageAmounts[i] + "";
		}
		for (int i = 0; i < 6; i++)
		{
			diamondAmountsTexts[i].text = diamondPackageAmounts[i] + "";
		}
	}

	public void UpdatePrices(string[] coinPrices, string[] diamondPrices)
	{
		// If either price list has fewer than six entries, nothing is updated and the previous
		// texts stay; entries past the sixth are ignored.
		if(coinPrices.Length < 6 || diamondPrices.Length < 6){
			return;
		}
		for (int i = 0; i < 6; i++) {
			coinPriceTexts [i].text = coinPrices [i];
			diamondPriceTexts [i].text = diamondPrices [i];
		}
	}

	/// <summary>
	/// value 0 shows coins, 1 shows diamonds and 2 shows bundles. Any other value changes no page
	/// or tab, but it still plays the click and resets the phone scroll positions.
	/// </summary>
	private void SetTab(int value)
	{
        SoundsController.Instance.PlayButtonClick();
        // Makes the pop-up visible if it is still inactive, so the page switch below acts on a
        // shown pop-up.
        if (!gameObject.activeSelf)
        {
			SetVisible(true);
		}

		if (value == 0)
		{
			// Coins
			Diamonds.SetActive(false);
			Coins.SetActive(true);
			Bundles.SetActive(false);
			// Moving the page to the last sibling draws it on top of the other pages.
			Coins.transform.SetAsLastSibling();

			CoinsTabImage.sprite = ActiveTab;
			DiamondsTabImage.sprite = DisabledTab;
			BundlesTabImage.sprite = DisabledTab;

			// The active tab gets sibling index 3 so it draws over the other two tabs, which are
			// moved to index 0.
			CoinsTab.SetSiblingIndex(3);
			DiamondsTab.SetSiblingIndex(0);
			BundlesTab.SetSiblingIndex(0);
		}
		else if(value == 1)
		{
			// Diamonds
			Diamonds.SetActive(true);
			Coins.SetActive(false);
			Bundles.SetActive(false);
			Diamonds.transform.SetAsLastSibling();

			DiamondsTabImage.sprite = ActiveTab;
			CoinsTabImage.sprite = DisabledTab;
			BundlesTabImage.sprite = DisabledTab;


			DiamondsTab.SetSiblingIndex(3);
			CoinsTab.SetSiblingIndex(0);
			BundlesTab.SetSiblingIndex(0);
		}
		else if (value == 2)
		{
			// Bundles
			InitBundles();

			Diamonds.SetActive(false);
			Coins.SetActive(false);
			Bundles.SetActive(true);
			Bundles.transform.SetAsLastSibling();

			BundlesTabImage.sprite = ActiveTab;
			DiamondsTabImage.sprite = DisabledTab;
			CoinsTabImage.sprite = DisabledTab;

			CoinsTab.SetSiblingIndex(0);
			DiamondsTab.SetSiblingIndex(0);
			BundlesTab.SetSiblingIndex(3);
		}

		// On phones the pages scroll sideways, and every page, not only the visible one, is moved
		// to 0.68 of its horizontal range on each tab switch.
		if (ExtendedCanvasScaler.isPhone() || ExtendedCanvasScaler.IsIphoneX()) {
			scrollRects [0].normalizedPosition = new Vector2 (0.68f, 0f);
			scrollRects [1].normalizedPosition = new Vector2 (0.68f, 0f);
			scrollRects [2].normalizedPosition = new Vector2 (0.68f, 0f);
		}
	}

	/// <summary>
	/// Rebuilds the bundle page each time the bundles tab is chosen. It hides every card, then from
	/// level 15 up it fills cards in order from the active packages and shows the first three.
	/// </summary>
	private void InitBundles()
	{
		videoForCoins.SetActive(true);
		breastCancer.SetActive(true);

		for (int i = 0; i < superBundleCards.Length; i++) {
			superBundleCards [i].gameObject.SetActive (false);
		}
		// Below level 15 every super bundle card stays hidden, and only the video and the other
		// fixed tiles show.
		if (GameState.Get().actualLevel >= 15) {
			List<SuperBundlePackage> packages = BundleManager.Instance.superBundleManager.GetActivePackages ();

			for (int i = 0; i < packages.Count; i++) {
				superBundleCards [i].Init (packages [i]);
			}

			superBundleCards[0].gameObject.SetActive(true);
			superBundleCards[1].gameObject.SetActive(true);
			superBundleCards[2].gameObject.SetActive(true);
		}
		SetVideoForCoinsReward ();
	}

	/// <summary>
	/// Both parameters are ignored; the pop-up opens on the coins tab with no exit callback.
	/// </summary>
	public override void Open(bool isFadeIn = true, bool preservesHovers = false)
	{
		UpdateTexts ();
		Open(0, null);
	}

	/// <summary>
	/// Opens on the tab given by value and registers onExit, clearing any callback set by
	/// OpenWithParam.
	/// </summary>
	public void Open(int value, OnEvent onExit = null)
	{
		UpdateTexts ();
		IAPController.instance.GetPrices ();
		this.onExit = onExit;
		this.onExitWithParam = null;
		// The funnel is read before base.Open and SetTab run, and it picks which report is sent
		// once the tab is shown.
		CurrentIAPFunnel funnel = UpsightController.currentIAPFunnel;

		// If one of these pop-ups is showing, this one opens without fade-in and without keeping
		// hovers. The next branch opens without fade but keeps hovers, and otherwise the pop-up
		// fades in.
		if(UIController.get.PatientCard.isActiveAndEnabled ||
			UIController.get.PharmacyPopUp.isActiveAndEnabled ||
			UIController.get.GlobalOffersPopUp.isActiveAndEnabled ||
			UIController.get.bubbleBoyMinigameUI.isActiveAndEnabled ||
			UIController.get.bubbleBoyEntryOverlayUI.isActiveAndEnabled ||
			UIController.get.EpidemyOffPopUp.isActiveAndEnabled ||
			UIController.get.hospitalSignPopup.isActiveAndEnabled ||
			UIController.get.casesPopUpController.isActiveAndEnabled ||
			UIController.get.GlobalOffersPopUp.isActiveAndEnabled){
			
			base.Open(false, false);
			
		}else if(UIController.get.BuyResourcesPopUp.isActiveAndEnabled || 
			UIController.get.ReplaceDailyTaskPopup.isActiveAndEnabled){
			
			base.Open(false,true);
			
		}else{
			
			base.Open(true, true);    
		}

		SetTab(value);

		if(funnel == CurrentIAPFunnel.MissingResources){
			
			UpsightController.instance.ReportFunnelIAPMissingResources(UpsightFunnelStepIAPMissingResources.OpenIAPPopUp);
			
		}else if(funnel == CurrentIAPFunnel.MissingDiamonds){
			
			UpsightController.instance.ReportFunnelIAPMissingDiamonds(UpsightFunnelStepIAPMissingDiamonds.OpenIAPPopUp);
		}
	}

	/// <summary>
	/// Works like Open, but the callback takes a parameter, which Exit passes as false; no funnel
	/// report is sent.
	/// </summary>
	public void OpenWithParam(int value, OnEventWithParam onExitWithParam = null)
	{
		UpdateTexts ();
		IAPController.instance.GetPrices ();
		this.onExitWithParam = onExitWithParam;
		this.onExit = null;

		if(UIController.get.PatientCard.isActiveAndEnabled ||
			UIController.get.DailyQuestPopUpUI.isActiveAndEnabled){

			base.Open(false, false);

		}else if(UIController.get.BuyResourcesPopUp.isActiveAndEnabled){

			base.Open(false,true);

		}else{

			base.Open(true, true);    
		}

		SetTab(value);
	}

	/// <summary>
	/// index selects one of the six packages. In test builds it must fit coinPackageAmounts as
	/// filled by the last Open, and the lately-bought flag is set by hand.
	/// </summary>
	public void PurchaseCoinPackage(int index)
	{
        if (isTestBuild)
        {
            GameState.Get().AddCoins(coinPackageAmounts[index], UpsightEconomySource.TestModeIAP, true);
            GameState.Get().IAPBoughtLately = true;
        }
        else
        {
            IAPController.instance.BuyCoinPackage(index);
        }
	}

	public void PurchaseDiamondPackage(int index)
	{
        if (isTestBuild)
        {
            GameState.Get().AddDiamonds(diamondPackageAmounts[index], UpsightEconomySource.TestModeIAP, true, false);
            GameState.Get().IAPBoughtLately = true;
        }
        else
        {
            IAPController.instance.BuyDiamondPackage(index);
        }
	}

	public void ButtonExit()
	{
		Exit ();
	}

	/// <summary>
	/// The branches mirror Open. A hidden BuyResourcesPopUp is closed over without fade and then
	/// unhidden. When another pop-up lies under this one, this one exits without fade, moves to the
	/// first sibling so it sits behind the others, and updates the fade overlay.
	/// </summary>
	public override void Exit(bool isFadeOut = true, bool preservesHovers = true, bool hidePopupWithShowMainUI = true)
	{
		// Each Open variant clears the other's callback, so only the last opening's callback runs,
		// before the pop-up closes.
		if (onExit != null)
			onExit ();

		if(onExitWithParam != null)
			onExitWithParam (false);

		if (UIController.get.BuyResourcesPopUp.IsHidden ()) {
			base.Exit (false, true);
			UIController.get.BuyResourcesPopUp.UnHide ();

		}else if(UIController.get.PharmacyPopUp.isActiveAndEnabled ||
			UIController.get.GlobalOffersPopUp.isActiveAndEnabled ||
			UIController.get.vIPPopUp.isActiveAndEnabled || 
			UIController.get.bubbleBoyMinigameUI.isActiveAndEnabled ||
			UIController.get.bubbleBoyEntryOverlayUI.isActiveAndEnabled ||
			UIController.get.EpidemyOffPopUp.isActiveAndEnabled ||
			UIController.get.hospitalSignPopup.isActiveAndEnabled ||
			UIController.get.casesPopUpController.isActiveAndEnabled ||
			UIController.get.GlobalOffersPopUp.isActiveAndEnabled ||
			UIController.get.InfoPopUp.isActiveAndEnabled){

			// For the bubble boy screens, false is also passed for hidePopupWithShowMainUI, unlike
			// the other pop-ups in this branch.
			if(UIController.get.bubbleBoyMinigameUI.isActiveAndEnabled ||
				UIController.get.bubbleBoyEntryOverlayUI.isActiveAndEnabled){
				base.Exit(false,false,false);
			}else{
				base.Exit (false, false);
			}

			transform.SetAsFirstSibling ();
			Fade.UpdateFadePosition ();
		}else if(UIController.get.DailyQuestPopUpUI.isActiveAndEnabled){

			// Under the daily quest pop-up, a hidden replace-task pop-up is restored; otherwise
			// this pop-up drops behind the others.
			if (UIController.get.ReplaceDailyTaskPopup.IsHidden ()){
				base.Exit (false, true);
				UIController.get.ReplaceDailyTaskPopup.UnHide ();
			}else{
				base.Exit (false, false);
				transform.SetAsFirstSibling ();
				Fade.UpdateFadePosition ();
			}

		}else if(UIController.get.PatientCard.isActiveAndEnabled){

			// Over the patient card the pop-up closes without fade and keeps its sibling position.
			base.Exit (false, false);

		}else{
			// With no other pop-up involved, it uses the base defaults and fades out.
			base.Exit ();
		}
	}

	/// <summary>
	/// Phones and iPhone X get a wide one-row layout with scrolling pages, tabs scaled by 1.3,
	/// grids spaced 115 apart, phone button animations and no glow. Other devices get a 500 by 350
	/// pop-up with scrolling off and three-column grids.
	/// </summary>
	private void SetDeviceLayout()
	{
		if (ExtendedCanvasScaler.isPhone() || ExtendedCanvasScaler.IsIphoneX()) {

			popUpRect.sizeDelta = new Vector2 (955f, 300f);
			popUpRect.anchoredPosition = new Vector2 (0f, -40f);
			titleRect.anchoredPosition = new Vector3 (35f, -3f, 0f);

			scrollRects [0].enabled = true;
			scrollRects [1].enabled = true;
			scrollRects [2].enabled = true;

			//bigger icons
			CoinsTab.localScale = new Vector3 (1.3f, 1.3f, 1f);
			DiamondsTab.localScale = new Vector3 (1.3f, 1.3f, 1f);
			BundlesTab.localScale = new Vector3 (1.3f, 1.3f, 1f);
			CoinsTab.anchoredPosition = new Vector2 (-70f, -4f);
			DiamondsTab.anchoredPosition = new Vector2 (-155f, -4f);
			BundlesTab.anchoredPosition = new Vector2 (15f, -4f);

			// Only the first two grids are changed, since i runs over 0 and 1.
			for (int i = 0; i < 2; i++) {
				grids [i].spacing = new Vector2 (115f, 0f);
				grids [i].constraint = GridLayoutGroup.Constraint.FixedRowCount;
				grids [i].constraintCount = 1;
			}

			// The coroutine runs on the MovementEffects Timing scheduler, so it does not need this
			// component's StartCoroutine.
			Timing.RunCoroutine (ChangeUICoroutine(true));

			for (int i = 0, length = cardAnims.Length; i < length; i++) {
				cardAnims [i].runtimeAnimatorController = buttonAnimPhone;
			}

			exitRect.anchoredPosition = new Vector2 (-225f, 10f);
			glowAndStripes.SetActive (false);

		} else {
			popUpRect.sizeDelta = new Vector2 (500f, 350f);
			popUpRect.anchoredPosition = new Vector2 (0f, -15f);
			titleRect.anchoredPosition = new Vector3 (83f, -3f, 0f);

			scrollRects [0].enabled = false;
			scrollRects [1].enabled = false;
			scrollRects [2].enabled = false;

			CoinsTab.localScale = Vector3.one;
			DiamondsTab.localScale = Vector3.one;
			BundlesTab.localScale = Vector3.one;
			CoinsTab.anchoredPosition = new Vector2 (-55f, -4f);
			DiamondsTab.anchoredPosition = new Vector2 (-120f, -4f);
			BundlesTab.anchoredPosition = new Vector2 (10f, -4f);

			for (int i = 0; i < 2; i++) {
				grids [i].spacing = new Vector2 (8f, 5f);
				grids [i].constraint = GridLayoutGroup.Constraint.FixedColumnCount;
				grids [i].constraintCount = 3;
			}

			Timing.RunCoroutine (ChangeUICoroutine(false));

			for (int i = 0, length = cardAnims.Length; i < length; i++) {
				cardAnims [i].runtimeAnimatorController = buttonAnimTablet;
			}

			exitRect.anchoredPosition = new Vector2 (-25f, 5f);
			glowAndStripes.SetActive (true);
		}
	}

	private void SetVideoForCoinsReward()
	{
		// The label shows the reward for the coin rewarded ad and is refreshed each time the
		// bundles tab is built.
		videoForCoinsReward.text = AdsController.instance.GetRewardAmount (AdsController.AdType.rewarded_ad_coins).ToString ();
	}

	public void VideoForCoins()
	{
		// Both branches open the billboard pop-up with the same flags and differ only in content:
		// an ad prompt or a no-video message.
		if (AdsController.instance.IsAdAvailable (AdsController.AdType.rewarded_ad_coins)) {
			UIController.get.BillboardAdPopUp.Open (true, false, true);
			UIController.get.BillboardAdPopUp.ShowBeforeAdContentCoin();

		} else {
			UIController.get.BillboardAdPopUp.Open (true, false, true);
			UIController.get.BillboardAdPopUp.ShowNoVideoContentCoin ();
		}
	}

	public void BreastCancerFoundation()
	{
		// Closes the shop first, which also runs its exit callback, and then opens the other
		// pop-up.
		Exit ();
		UIController.get.breastCancerPopup.Open(true,false);

	}
	/// <summary>
	/// Removes the layout group meant for the other device type, waits one frame, then reuses or
	/// adds the group that is wanted.
	/// </summary>
	IEnumerator<float> ChangeUICoroutine(bool isPhone)
	{
		if (isPhone) {
			Destroy (bundleContent.GetComponent<VerticalLayoutGroup> ());

		} else {
			Destroy (bundleContent.GetComponent<HorizontalLayoutGroup> ());
		}

		// Destroy takes effect only at the end of the frame, and Unity allows one LayoutGroup per
		// GameObject, so this yield lets the old group go before AddComponent.
		yield return 0f;

		if (isPhone) {
			bundleContentRow1.spacing = 115;
			bundleContentRow2.spacing = 115;

			// If the object already has the group, GetComponent returns it, so no second group is
			// added.
			HorizontalLayoutGroup hor = bundleContent.GetComponent<HorizontalLayoutGroup> ();
			if (hor == null) {
				hor = bundleContent.AddComponent<HorizontalLayoutGroup> ();
			}

			hor.spacing = 115;
			hor.childAlignment = TextAnchor.MiddleCenter;

			// Children take their preferred sizes, centred, without stretching to fill the row.
			hor.childControlWidth = true;
			hor.childControlHeight = true;
			hor.childForceExpandWidth = false;
			hor.childForceExpandHeight = false;
		} else {
			bundleContentRow1.spacing = 8f;
			bundleContentRow2.spacing = 8f;

			VerticalLayoutGroup ver = bundleContent.GetComponent<VerticalLayoutGroup> ();
			if (ver == null) {
				ver = bundleContent.AddComponent<VerticalLayoutGroup> ();
			}

			ver.spacing = 5;
			ver.childAlignment = TextAnchor.MiddleCenter;
			ver.childControlWidth = true;
			ver.childControlHeight = true;
			ver.childForceExpandWidth = false;
			ver.childForceExpandHeight = false;
		}
	}
}
