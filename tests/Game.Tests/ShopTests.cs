/*
 * Checks the currency shop popup reached through IAPController: opening and the funnel events it
 * records, tab contents, phone and tablet layouts, purchases, where exit leads, and the bundle
 * tab's extra buttons. Before each test the constructor sets Upsight managed values: iap_diamond_1
 * to iap_diamond_6 as 10 to 60, which the diamond texts then show, and a coin multiplier of 2.
 * FadeImage is the shared fade of the Popups object, and its sibling index tells which popup it
 * lies beneath.
 */
using System.Linq;
using SimpleUI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
	private static AddCurrencyPopUp Shop { get { return IAPController.instance.addCurrencyPopUp; } }
	private static UIController UI { get { return UIController.get; } }
	private static Transform FadeImage { get { return GameObject.Find("Popups").GetComponent<Fade>().fadeImage.transform; } }

	public ShopTests()
	{
		for (int i = 1; i <= 6; i++) Upsight.SetManagedValue("iap_diamond_" + i, i * 10);
		Upsight.SetManagedValue("iap_coin_multiplier", 2f);
	}

	private static string[] Texts(TMPro.TextMeshProUGUI[] texts) { return texts.Select(t => t.text).ToArray(); }

	[Fact]
	public void OpeningCountsTheVisitAndFillsTheCoinTab()
	{
		Upsight.AddCampaign("iap_shop_open");
		// With a campaign on iap_shop_open, reporting the milestone makes its billboard content
		// ready for the shop to show.
		Controller.ReportMilestone(UpsightMilestone.IAPShopOpen);
		int visits = UpsightController.IapPopUpCounter;
		Shop.Open();

		// Opening raises the popup counter by one and records only the VGP funnel's open event.
		Assert.Equal(visits + 1, UpsightController.IapPopUpCounter);
		Assert.Equal(new[] { "funnel.iap_vgp.1.VGPOpen" }, EventNames());
		Assert.Equal(new[] { "2000", "5500", "12000", "26000", "60000", "130000" }, Texts(Shop.coinAmountTexts));
		Assert.Equal(new[] { "10", "20", "30", "40", "50", "60" }, Texts(Shop.diamondAmountsTexts));
		Assert.Equal("$2.99", Shop.coinPriceTexts[1].text);
		Assert.Equal("$49.99", Shop.diamondPriceTexts[5].text);
		Assert.True(Shop.Coins.activeSelf && !Shop.Diamonds.activeSelf && !Shop.Bundles.activeSelf);
		Assert.Same(Shop.ActiveTab, Shop.CoinsTabImage.sprite);
		Assert.True(FadeImage.gameObject.activeSelf);
		// The fade sits right beneath the shop, and the main UI is hidden.
		Assert.Equal(Shop.transform.GetSiblingIndex() - 1, FadeImage.GetSiblingIndex());
		Assert.False(UI.mainUI.activeSelf);

		// The billboard waits: it is not shown after 0.4 s (12 frames) but is shown by 0.6 s (18
		// frames).
		Run(0.4f);
		Assert.Empty(Upsight.ShownBillboards);
		Run(0.2f);
		Assert.Equal(new[] { "iap_shop_open" }, Upsight.ShownBillboards);

		// Passing five coin prices for six packs leaves the price texts as they were.
		Shop.UpdatePrices(new[] { "1", "2", "3", "4", "5" }, Enumerable.Repeat("9", 6).ToArray());
		Assert.Equal("$2.99", Shop.coinPriceTexts[1].text);
	}

	[Fact]
	public void PopUpsBeneathChooseFadeAndHoversAndAnOpenShopReportsTheMissingFunnel()
	{
		// With BuyResourcesPopUp open beneath, opening the shop hides the fade and leaves the open
		// hover alone; opening it over the patient card closes the hover.
		UI.hovers[0].SetActive(true);
		UI.BuyResourcesPopUp.Open(false, true);
		Shop.Open(1);
		Assert.False(FadeImage.gameObject.activeSelf);
		Assert.True(UI.hovers[0].activeSelf);
		Assert.True(Shop.Diamonds.activeSelf);

		UpsightController.currentIAPFunnel = CurrentIAPFunnel.MissingResources;
		UI.PatientCard.Open(false, true);
		Shop.Open(0);
		Assert.False(UI.hovers[0].activeSelf);
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.MissingDiamonds;
		Shop.Open(0);
		// Only the first open records VGPOpen; opens while the shop is already open add just the
		// event of the current funnel.
		Assert.Equal(new[] { "funnel.iap_vgp.1.VGPOpen", "funnel.iap_missing_resources.1.OpenIAPPopUp", "funnel.iap_missing_diamonds.1.OpenIAPPopUp" }, EventNames());
	}

	[Fact]
	public void OpeningTheClosedShopReportsTheMissingFunnelItWasOpenedFrom()
	{
		// From a closed shop, each open records VGPOpen followed by the event of the funnel that
		// is current.
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.MissingResources;
		Shop.Open(0);
		Shop.Exit();
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.MissingDiamonds;
		Shop.Open(1);
		Assert.Equal(new[] { "funnel.iap_vgp.1.VGPOpen", "funnel.iap_missing_resources.1.OpenIAPPopUp",
			"funnel.iap_vgp.1.VGPOpen", "funnel.iap_missing_diamonds.1.OpenIAPPopUp" }, EventNames());
	}

	[Fact]
	public void BundlesTabShowsSuperBundlesFromLevelFifteen()
	{
		bool? exitedWith = null;
		// The callback passed to OpenWithParam receives false when the exit area is pressed; a
		// later Open without a callback leaves it uncalled.
		Shop.OpenWithParam(2, value => exitedWith = value);
		Assert.True(Shop.Bundles.activeSelf && Shop.videoForCoins.activeSelf && Shop.breastCancer.activeSelf);
		Assert.Equal("100", Shop.videoForCoinsReward.text);
		// Below level 15 every super bundle card is hidden; at level 15 all of them show, the
		// third titled BUNDLE/HOSPITAL with 40000 + 400.
		Assert.All(Shop.superBundleCards, c => Assert.False(c.gameObject.activeSelf));
		Assert.Same(Shop.ActiveTab, Shop.BundlesTabImage.sprite);
		Assert.True(Shop.BundlesTab.GetSiblingIndex() > Shop.CoinsTab.GetSiblingIndex());
		Assert.Equal(0.68f, Shop.scrollRects[2].normalizedPosition.x);
		Press(Shop.exitRect.gameObject);
		Assert.False(exitedWith);
		exitedWith = null;
		Shop.Open(0);
		Shop.Exit();
		Assert.Null(exitedWith);

		GameState.Get().actualLevel = 15;
		Shop.OpenWithParam(2);
		Assert.All(Shop.superBundleCards, c => Assert.True(c.gameObject.activeSelf));
		Assert.Equal("BUNDLE/HOSPITAL", Shop.superBundleCards[2].titleText.text);
		Assert.Equal("40000 + 400", Shop.superBundleCards[2].contentText.text);
	}

	[Fact]
	public void PhoneLayoutSwapsTheBundleRowsAFrameLater()
	{
		Shop.Open();
		// The default screen gets the phone layout: width 955, a row-constrained grid, the phone
		// animator, no glow, and scrolling on.
		Assert.Equal(955f, Shop.popUpRect.sizeDelta.x);
		Assert.Equal(GridLayoutGroup.Constraint.FixedRowCount, Shop.grids[1].constraint);
		Assert.Same(Shop.buttonAnimPhone, Shop.cardAnims[11].runtimeAnimatorController);
		Assert.False(Shop.glowAndStripes.activeSelf);
		Assert.True(Shop.scrollRects[0].enabled);
		GameObject content = Shop.Bundles.transform.GetChild(0).gameObject;
		// The bundle rows switch from a vertical to a horizontal layout, with spacing 115, only
		// after a frame.
		Host.RunFrame();
		Assert.Null(content.GetComponent<VerticalLayoutGroup>());
		Assert.Equal(115f, content.GetComponent<HorizontalLayoutGroup>().spacing);
	}

	[Fact]
	public void TabletLayoutKeepsThreeColumnsAndStacksTheBundleRows()
	{
		// At 2048 by 1536 the tablet layout applies: width 500, three columns, the tablet
		// animator, glow, bundle scrolling off, and after a frame a vertical layout with spacing
		// 5.
		Screen.width = 2048;
		Screen.height = 1536;
		Shop.Open();
		Assert.Equal(500f, Shop.popUpRect.sizeDelta.x);
		Assert.Equal(3, Shop.grids[0].constraintCount);
		Assert.Same(Shop.buttonAnimTablet, Shop.cardAnims[0].runtimeAnimatorController);
		Assert.True(Shop.glowAndStripes.activeSelf);
		Assert.False(Shop.scrollRects[2].enabled);
		Assert.Equal(0f, Shop.scrollRects[0].normalizedPosition.x);
		GameObject content = Shop.Bundles.transform.GetChild(0).gameObject;
		Host.RunFrame();
		Assert.Null(content.GetComponent<HorizontalLayoutGroup>());
		Assert.Equal(5f, content.GetComponent<VerticalLayoutGroup>().spacing);
	}

	[Fact]
	public void TheStoreAnswersUnpaidUnlessATestPays()
	{
		GameState state = GameState.Get();
		Shop.Open();
		// Without PayNextPurchase the store does not pay, so pressing a coin card and a diamond
		// card changes no balance and no purchase count.
		Press(Shop.cardAnims[0].gameObject);
		Press(Shop.cardAnims[6].gameObject);
		Assert.Equal(1000, state.CoinAmount);
		Assert.Equal(20, state.DiamondAmount);
		Assert.Equal(0, state.IAPPurchasesCount);
		Assert.False(Shop.isTestBuild);

		// Paying for the second coin card adds its 5500 to the 1000 coins, giving 6500 in both the
		// balance and the shown amount.
		UnityPurchasing.PayNextPurchase();
		Press(Shop.cardAnims[1].gameObject);
		Assert.Equal(6500, state.CoinAmount);
		Assert.Equal(6500, state.ShownCoins.Value);
		Assert.False(IAPController.diamondsJustPurchased);
		UnityPurchasing.PayNextPurchase();
		// Card 8 brings 30 diamonds, taking the balance from 20 to 50, and sets the diamond
		// purchase flag.
		Press(Shop.cardAnims[8].gameObject);
		Assert.Equal(50, state.DiamondAmount);
		Assert.Equal(2, state.IAPPurchasesCount);
		Assert.True(state.IAPBoughtLately);
		Assert.True(IAPController.diamondsJustPurchased);
		// The first purchase records economy.iap.1st_purchase ahead of economy.iap; the second
		// records economy.iap alone, with currency Hard.
		Assert.Equal(new[] { "economy.iap.1st_purchase", "economy.iap", "economy.iap" }, EventNames().Where(e => e.StartsWith("economy.iap")));
		Assert.Equal("Hard", Events("economy.iap")[1]["currency"]);
	}

	[Fact]
	public void ExitReturnsToThePopUpBeneathOrTheMainUI()
	{
		UI.PharmacyPopUp.Open();
		int exits = 0;
		// Exit calls the callback once, sends the shop to sibling index 0 and leaves the fade
		// beneath the pharmacy.
		Shop.Open(0, () => exits++);
		Shop.Exit();
		Assert.Equal(1, exits);
		Assert.False(Shop.gameObject.activeSelf);
		Assert.Equal(0, Shop.transform.GetSiblingIndex());
		Assert.Equal(UI.PharmacyPopUp.transform.GetSiblingIndex() - 1, FadeImage.GetSiblingIndex());
		Assert.True(FadeImage.gameObject.activeSelf);

		UI.PharmacyPopUp.Exit();
		UI.BuyResourcesPopUp.Open();
		// A hidden BuyResourcesPopUp beneath the shop is shown again when the shop exits.
		UI.BuyResourcesPopUp.SetVisible(false);
		Assert.True(UI.BuyResourcesPopUp.IsHidden());
		Shop.Open(0);
		Press(Shop.exitRect.gameObject);
		Assert.True(UI.BuyResourcesPopUp.gameObject.activeSelf);
		UI.BuyResourcesPopUp.Exit();

		// With nothing beneath, exit brings back the main UI and turns the fade off.
		Shop.Open(0);
		Shop.Exit();
		Assert.True(UI.mainUI.activeSelf);
		Assert.False(FadeImage.gameObject.activeSelf);
	}

	[Fact]
	public void VideoForCoinsAndTheCharityOpenTheirPopUps()
	{
		Shop.Open(2);
		// With no billboard content ready, video for coins opens the billboard popup above the
		// shop in its no-video state.
		Press(Shop.videoForCoins);
		BillboardAdPopUp billboard = UI.BillboardAdPopUp;
		Assert.True(billboard.gameObject.activeSelf && billboard.noVideoContent.activeSelf);
		Assert.False(billboard.beforeAdContent.activeSelf);
		Assert.True(billboard.transform.GetSiblingIndex() > Shop.transform.GetSiblingIndex());

		billboard.Exit();
		// The charity button closes the shop and opens its own popup.
		Press(Shop.breastCancer);
		Assert.False(Shop.gameObject.activeSelf);
		Assert.True(UI.breastCancerPopup.gameObject.activeSelf);
	}
}
