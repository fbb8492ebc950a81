/*
 * Checks the pharmacy's other-offers popup, opened from the pharmacy popup by pressing
 * OtherOffers. Opening hides the pharmacy, blocks camera input and raises PharmacyOffersClicked.
 * The cards under content are only built or refreshed on the next frame, so tests call
 * Host.RunFrame before reading them. Cards are read by child index: 2 is the title, 5 the amount,
 * 6 holds the price, and 9 shows when the offer is sold.
 */
using System.Linq;
using DynamoDBGalroren;
using Hospital;
using SimpleUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherOffersTests : SceneTest
{
	private readonly OtherOffersPopUp offers;
	private readonly IsoEngine.CameraController camera;
	private int notifications;

	public OtherOffersTests()
	{
		// Takes the first child of Popups that carries an OtherOffersPopUp; First throws if none
		// does.
		offers = GameObject.Find("Popups").transform.Cast<Transform>().Select(t => t.GetComponent<OtherOffersPopUp>()).First(p => p != null);
		camera = ReferenceHolder.Get().engine.MainCamera;
		// Counts the notifications that each open sends.
		NotificationCenter.Instance.PharmacyOffersClicked = delegate { notifications++; };
	}

	private static void OpenFromThePharmacy()
	{
		UIController.get.PharmacyPopUp.Open();
		Press(GameObject.Find("OtherOffers"));
	}

	private GameObject Button(string name) { return offers.transform.Cast<Transform>().First(t => t.name == name).gameObject; }

	private string CardText(int card, int child) { return offers.content.GetChild(card).GetChild(child).GetComponent<TextMeshProUGUI>().text; }

	private bool Sold(int card) { return offers.content.GetChild(card).GetChild(9).gameObject.activeSelf; }

	[Fact]
	public void FirstOpenFetchesTheOffersAndLocksRefresh()
	{
		OpenFromThePharmacy();
		Assert.False(UIController.get.PharmacyPopUp.gameObject.activeSelf);
		Assert.True(camera.BlockUserInput);
		Assert.Equal(1, notifications);
		Assert.Equal(0, offers.content.childCount);
		// Cards appear only after a frame: three offers, the second already sold.
		Host.RunFrame();
		Assert.Equal(3, offers.content.childCount);
		Assert.Equal("MEDICINE/BLUE_ELIXIR", CardText(0, 2));
		Assert.Equal("x3", CardText(0, 5));
		Assert.Equal("40", offers.content.GetChild(0).GetChild(6).GetChild(0).GetComponent<TextMeshProUGUI>().text);
		Assert.Same(ResourcesHolder.Get().cureSprites[2], offers.content.GetChild(1).GetChild(4).GetComponent<Image>().sprite);
		Assert.Equal(new[] { false, true, false }, new[] { Sold(0), Sold(1), Sold(2) });

		Assert.False(Button("Refresh").activeSelf);
		Assert.True(Button("SpeedUp").activeSelf);
		// One frame later the refresh counter reads 0h 59m 59s; meanwhile Refresh stays hidden and
		// SpeedUp is offered.
		Host.RunFrame();
		Assert.Equal("0h 59m 59s", Button("Counter").GetComponent<TextMeshProUGUI>().text);
	}

	[Fact]
	public void OpeningOverThePharmacyKeepsTheFadeBeneathTheOffers()
	{
		OpenFromThePharmacy();
		GameObject fade = Find<Fade>("Popups").fadeImage;
		Assert.True(fade.activeSelf);
		// The shared fade sits directly beneath the offers popup, not beneath the pharmacy.
		Assert.Equal(offers.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());
	}

	[Fact]
	public void ALaterOpenActualizesTheCardsOnTheNextFrame()
	{
		OpenFromThePharmacy();
		Host.RunFrame();
		Press(Button("Close"));
		PharmacyDynamoConnector.Instance.AdvertisedOrders[0].bought = true;
		// Reopening keeps the old cards until the next frame, when the first offer, now bought,
		// shows as sold.
		OpenFromThePharmacy();
		Assert.False(Sold(0));
		Assert.Equal(2, notifications);

		Host.RunFrame();
		Assert.Equal(3, offers.content.childCount);
		Assert.True(Sold(0));
	}

	[Fact]
	public void SpeedUpEndsTheLockAndRefreshReplacesTheCards()
	{
		OpenFromThePharmacy();
		Press(Button("SpeedUp"));
		Assert.True(Button("Refresh").activeSelf);
		Assert.False(Button("SpeedUp").activeSelf || Button("Counter").activeSelf);

		// After SpeedUp, removing one advertised order and pressing Refresh hides Refresh again
		// and gives two cards on the next frame.
		PharmacyDynamoConnector.Instance.AdvertisedOrders.RemoveAt(2);
		Press(Button("Refresh"));
		Assert.False(Button("Refresh").activeSelf);
		Host.RunFrame();
		Assert.Equal(2, offers.content.childCount);
	}

	[Fact]
	public void ACardVisitsItsSellerAndReturnLeadsBackToThePharmacy()
	{
		OpenFromThePharmacy();
		Host.RunFrame();
		// Clicking the third card closes the popup, frees the camera and visits its seller,
		// recording one social.visit.pharmacy event.
		offers.content.GetChild(2).GetComponent<Button>().onClick.Invoke();
		Assert.False(offers.gameObject.activeSelf);
		Assert.False(camera.BlockUserInput);
		Assert.Equal("player-5", VisitingController.Instance.visitedUserID);
		Assert.True(VisitingController.Instance.IsVisiting);
		Assert.Equal(new[] { "social.visit.pharmacy" }, EventNames());
		// Speeding up the refresh through the pharmacy while the popup is closed leaves Refresh
		// hidden.
		ReferenceHolder.Get().Pharmacy.SpeedUpPageRefresh();
		Assert.False(Button("Refresh").activeSelf);

		OpenFromThePharmacy();
		// Back closes the offers and reopens the pharmacy.
		Press(Button("Back"));
		Assert.False(offers.gameObject.activeSelf);
		Assert.True(UIController.get.PharmacyPopUp.gameObject.activeSelf);
	}
}
