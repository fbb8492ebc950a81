/*
 * Decides when to show the timed offer button and runs its countdown. CheckForOffer reschedules
 * itself every 45 seconds and then passes its gates in order: Upsight flag active, map loaded and
 * not visiting, starter pack hidden, content ready, and either enough campaign time or an offer
 * already running. It starts a player's offer by saving an end date in GameState and hides the
 * button if the offer was bought. The shared timedOfferEndDate field links those checks with
 * Update's countdown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UpsightTimedOffer : MonoBehaviour {

	public Text debugText;
	/// <summary>
	/// Seconds between CheckForOffer runs, because Invoke takes a delay in seconds.
	/// </summary>
	private const int CHECK_INTERVAL = 45;
	private long timedOfferEndDate;
	private long timedOfferPurchaseDate;
	private long secondsRemaining;
	private bool offerActive;

	public void CheckForOffer() {
		// Keeps just one pending check. Scheduling happens before any gate, so polling goes on
		// even while the offer is inactive.
		CancelInvoke ("CheckForOffer");
		Invoke ("CheckForOffer", CHECK_INTERVAL);

		if (debugText == null) {
			GameObject text = GameObject.Find ("TimedOfferStatus");
			if (text) {
				debugText = text.GetComponent<Text> ();
			}
		}

		// check if it's active inside upsight
		offerActive = Upsight.getManagedBool("timed_offer_active");
		// offerActive also gates the timer in Update, so an inactive flag stops the countdown as
		// well.
		if (!offerActive) {
			if (debugText) {
				debugText.text = "Offer Inactive";
			}
			if (UIController.get != null)
				HideButton ();
			return;
		}

        if (Hospital.HospitalAreasMapController.Map == null || Hospital.HospitalAreasMapController.Map.VisitingMode || UIController.get == null)
        {
            if (debugText)
            {
                debugText.text = "Visiting or map not loaded";
            }
            return;
        }

		// The starter pack wins over the timed offer, and its ShowButton hides this offer's button
		// too.
		if (UIController.get.starterPackButton.activeSelf) {
			if (debugText) {
				debugText.text = "Starter pack active";
			}
			return;
		}

		if (!UpsightController.instance.IsContentReadyForMilestone (UpsightMilestone.TimedOffer)) {
			UpsightController.instance.ReportMilestone (UpsightMilestone.TimedOffer);
			HideButton ();
			Debug.Log ("THERE IS NO UPSIGHT CONTENT FOR SPECIAL OFFER.");
			if (debugText) {
				debugText.text = "No content for campaign";
			}
			return;
		}

		// A new offer needs more campaign time left than one offer lasts. An offer that is already
		// running carries on regardless.
		if (!HaveTimeForOffer () && !IsOfferAlreadyStarted ()) {
			if (debugText) {
				debugText.text = "No time for offer";
			}
			return;
		}

		// The end date is only set when no offer is running, so repeated checks do not extend it.
		// This call also reloads timedOfferEndDate from GameState, which WasOfferPurchased needs.
		// The check above can skip that reload through short-circuiting.
		if (!IsOfferAlreadyStarted ()) {
			SetEndDate ();
		}

		if (WasOfferPurchased ()) {
			if (debugText) {
				debugText.text = "Offer already purchased";
			}
			HideButton ();
			return;
		}

		Debug.Log ("All conditions are met. Showing special offer.");
		ShowButton ();

		if (debugText) {
			debugText.text = "OFFER ACTIVE!";
		}
	}

	private void SetEndDate(){
        // A duration of 24 gives an end 86400 seconds from now as Unix time, saved in GameState so
        // it lasts across sessions.
        timedOfferEndDate = ServerTime.UnixTime(DateTime.UtcNow.AddHours(Upsight.getManagedInt ("timed_offer_duration")));
		GameState.Get ().timedOfferEndDate = timedOfferEndDate;
	}

	private bool IsOfferAlreadyStarted(){
		timedOfferEndDate = GameState.Get().timedOfferEndDate;

        // With an end 1000 seconds ahead, secondsRemaining is 1000 and the method returns true. An
        // end now or in the past returns false.
        secondsRemaining = timedOfferEndDate - ServerTime.UnixTime(DateTime.UtcNow);

		if (secondsRemaining > 0) {
			return true;
		} else {
			return false;
		}
	}

    private bool HaveTimeForOffer ()
    {
        // Converts hours to seconds, so 24 becomes 86400, to compare with the campaign end given
        // in Unix seconds.
        int offerDuration = Upsight.getManagedInt("timed_offer_duration") * 3600;

        int offerEndDate = Upsight.getManagedInt("timed_offer_end_date");        
        int currentDate = (int)ServerTime.UnixTime(DateTime.UtcNow);

        int timeRemaining = offerEndDate - currentDate;

        Debug.Log("Checking times for timed offer");
        Debug.Log("offerDuration = " + offerDuration);
        Debug.Log("offerEndDate = " + offerEndDate);
        Debug.Log("currentDate = " + currentDate);
        Debug.Log("timeRemaining = " + timeRemaining);

        // With 100000 seconds left in the campaign and an 86400-second duration, it returns true.
        // With 80000 left, or exactly 86400, it returns false.
        if (timeRemaining > offerDuration) {
            Debug.LogError("We have time for timed offer!");
            return true;
        } else {
            Debug.LogError("THERE IS NOT ENOUGH TIME FOR TIMED OFFER!");
            return false;
        }
    }

	private bool WasOfferPurchased(){
		timedOfferPurchaseDate = GameState.Get ().timedOfferPurchaseDate;
		int offerDuration = Upsight.getManagedInt ("timed_offer_duration") * 3600;
		// A purchase counts for the current offer only if it happened less than one duration
		// before that offer's end. With an 86400 duration, a purchase 3600 seconds before the end
		// counts, but one 200000 seconds before does not.
		if (timedOfferEndDate - timedOfferPurchaseDate < offerDuration) {
			return true;
		} else {
			return false;
		}
	}

	void Update(){
		// Runs only on frames whose frameCount is a multiple of 10.
		if (offerActive && Time.frameCount % 10 == 0) {
			UpdateTimer ();
		}
	}

	private void UpdateTimer(){
        // Uses timedOfferEndDate as last loaded or set by CheckForOffer.
        secondsRemaining = timedOfferEndDate - ServerTime.UnixTime(DateTime.UtcNow);

		if (secondsRemaining <= 0) {
			HideButton ();
		} else {
			UIController.get.timedOfferTimerText.text = UIController.GetFormattedShortTime ((int)secondsRemaining);
		}
	}

	public void ShowButton(){
		Debug.Log ("Show timed offer");
		UIController.get.timedOfferButton.SetActive (true);
	}

	public void HideButton(){
		Debug.Log ("Hide timed offer");
		UIController.get.timedOfferButton.SetActive (false);
	}

	public void ShowVGP(){
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.VGP;
		UpsightController.instance.ReportFunnelIAPVGP(UpsightFunnelStepIAPVGP.VGPOpen);
		UpsightController.instance.PrepareBillboard (UpsightMilestone.TimedOffer);
		UpsightController.instance.ReportMilestone(UpsightMilestone.TimedOffer);
		// Runs the check right away, which also restarts the 45-second schedule.
		CheckForOffer ();
	}

	public void ReportPurchased(){
        // Saved in GameState. WasOfferPurchased compares it with the end date on later checks.
        timedOfferPurchaseDate = ServerTime.UnixTime(DateTime.UtcNow);
		GameState.Get ().timedOfferPurchaseDate = timedOfferPurchaseDate;
		HideButton ();
	}
}
