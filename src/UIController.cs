/*
 * Holds scene-wide references to the main UI's buttons, timer text, drawer, hover objects and
 * pop-ups, and publishes itself through a static field that Awake sets, so other code can reach
 * them only after this component has woken. It can also check or close every hover object at once,
 * and format a count of seconds as a short time of two units.
 */
using SimpleUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide references to the main UI.
/// </summary>
public class UIController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the last instance that woke, and null until one has.
	/// </summary>
	public static UIController get;

	public GameObject starterPackButton;
	public GameObject timedOfferButton;
	public Text timedOfferTimerText;
	public UIDrawerController drawer;
	public GameObject[] hovers = new GameObject[0];
	public GameObject mainUI;

	public UIElement PatientCard;
	public UIElement PharmacyPopUp;
	public UIElement GlobalOffersPopUp;
	public UIElement bubbleBoyMinigameUI;
	public UIElement bubbleBoyEntryOverlayUI;
	public UIElement EpidemyOffPopUp;
	public UIElement hospitalSignPopup;
	public UIElement casesPopUpController;
	public UIElement BuyResourcesPopUp;
	public UIElement ReplaceDailyTaskPopup;
	public UIElement DailyQuestPopUpUI;
	public UIElement vIPPopUp;
	public UIElement InfoPopUp;
	public UIElement breastCancerPopup;
	public BillboardAdPopUp BillboardAdPopUp;
	public UIElement StorageFullPopUp;

	void Awake()
	{
		get = this;
	}

	public bool isAnyHoverActive()
	{
		return System.Array.Exists(hovers, h => h.activeSelf);
	}

	public void CloseHovers()
	{
		foreach (GameObject hover in hovers)
			hover.SetActive(false);
	}

	/// <summary>
	/// The two largest units: "1d 2h", "2h 5m", "5m 3s" or "3s".
	/// </summary>
	public static string GetFormattedShortTime(int seconds)
	{
		// Each unit is what is left after the larger ones, and the lower units are dropped, not
		// rounded: 3725 seconds gives "1h 2m" and 90061 gives "1d 1h".
		System.TimeSpan time = System.TimeSpan.FromSeconds(seconds);
		if (time.Days > 0)
			return time.Days + "d " + time.Hours + "h";
		if (time.Hours > 0)
			return time.Hours + "h " + time.Minutes + "m";
		if (time.Minutes > 0)
			return time.Minutes + "m " + time.Seconds + "s";
		return time.Seconds + "s";
	}
}
