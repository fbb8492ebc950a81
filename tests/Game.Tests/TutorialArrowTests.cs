/*
 * Checks whether the tutorial arrow's CanvasGroup alpha is 1 (shown) or 0 (hidden) as pop-ups open
 * and close. Any pop-up hides it by default, a step can list pop-up types that keep it, and only
 * the topmost open pop-up counts.
 */
using SimpleUI;
using UnityEngine;
using Xunit;

public class TutorialArrowTests : SceneTest
{
	private readonly CanvasGroup arrow;

	public TutorialArrowTests()
	{
		arrow = Find<CanvasGroup>("TutorialArrow");
	}
	private static UIController UI { get { return UIController.get; } }
	private static TutorialStep Step { get { return TutorialUIController.Instance.currentStep; } }

	[Fact]
	public void OnlyTheTopPopUpDecidesWhenTheStepListsPopUps()
	{
		UI.PatientCard.Open();
		Assert.Equal(0f, arrow.alpha);
		UI.PatientCard.Exit();
		Assert.Equal(1f, arrow.alpha);

		// Pharmacy is listed, so opening it keeps the arrow, but the patient card on top hides it
		// again.
		Step.pointerVisibleOnPopups = new[] { UIElement.UIElementType.Pharmacy };
		UI.PharmacyPopUp.Open();
		Assert.Equal(1f, arrow.alpha);
		UI.PatientCard.Open();
		Assert.Equal(0f, arrow.alpha);
		UI.PatientCard.Exit();
		Assert.Equal(1f, arrow.alpha);
	}

	[Fact]
	public void SwitchingTheShopsTabsAndExitingOnceLeavesNoPopUpCounted()
	{
		Step.pointerVisibleOnPopups = new[] { UIElement.UIElementType.Pharmacy };
		AddCurrencyPopUp shop = IAPController.instance.addCurrencyPopUp;
		shop.Open(0);
		// Reopening the shop on other tabs must not stack open counts, or the single exit below
		// would leave the arrow hidden.
		shop.Open(2);
		shop.Open(1);
		Assert.Equal(0f, arrow.alpha);
		Press(shop.exitRect.gameObject);
		Assert.Equal(1f, arrow.alpha);
	}

	[Fact]
	public void WithoutAStepOrAControllerTheArrowShows()
	{
		TutorialUIController.Instance.currentStep = null;
		UI.PatientCard.Open();
		Assert.Equal(1f, arrow.alpha);

		// An empty step lists no pop-ups, so the info pop-up hides the arrow.
		TutorialUIController.Instance.currentStep = new TutorialStep();
		UI.InfoPopUp.Open();
		Assert.Equal(0f, arrow.alpha);
		Object.Destroy(TutorialUIController.Instance);
		Host.RunFrame();
		UI.vIPPopUp.Open();
		Assert.Equal(1f, arrow.alpha);
	}

	[Fact]
	public void ItStopsListeningWhenDestroyed()
	{
		UI.PatientCard.Open();
		Assert.Equal(0f, arrow.alpha);
		// Once the arrow is destroyed, closing the card no longer restores its alpha.
		Object.Destroy(arrow.gameObject);
		Host.RunFrame();
		UI.PatientCard.Exit();
		Assert.Equal(0f, arrow.alpha);
	}
}
