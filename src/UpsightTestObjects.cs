/*
 * Debug panel for the timed offer. Every frame it colours isAvailable green or yellow depending on
 * whether TimedOffer content is ready. It shows the offer's managed values and gives indicator1 a
 * new random colour. The button methods call UpsightController actions directly.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UpsightTestObjects : MonoBehaviour {

	public Image isAvailable;

	public Text offerEndDateText;
	public Text offerDurationText;
	public Text offerActiveText;

	public Image indicator1;
	public Image indicator2;
	
	// Update is called once per frame
	void Update (){
		if (UpsightController.instance.IsContentReadyForMilestone (UpsightMilestone.TimedOffer)) {
			isAvailable.color = Color.green;
		} else {
			isAvailable.color = Color.yellow;
		}

		SetTimedOfferVariables ();
	}

	void SetTimedOfferVariables(){
		this.offerActiveText.text = Upsight.getManagedBool ("timed_offer_active").ToString ();
		this.offerEndDateText.text = Upsight.getManagedInt ("timed_offer_end_date").ToString ();
		// The duration gets an "h" suffix because it is read in hours; UpsightTimedOffer
		// multiplies the same value by 3600.
		this.offerDurationText.text = Upsight.getManagedInt ("timed_offer_duration").ToString () + "h";

		indicator1.color = new Color (UnityEngine.Random.Range (0.0f, 1.0f), UnityEngine.Random.Range (0.0f, 1.0f), UnityEngine.Random.Range (0.0f, 1.0f));

		// UpsightEventListener.test set to 0 shows yellow, 1 shows green, and any other value
		// shows red.
		if (UpsightEventListener.test == 0) { 
			indicator2.color = Color.yellow;
		} else if (UpsightEventListener.test == 1) { 
			indicator2.color = Color.green;
		} else {
			indicator2.color = Color.red;
		}
	}

	public void ButtonReportMilestone(){
		UpsightController.instance.ReportMilestone (UpsightMilestone.TimedOffer);
	}

	public void ButtonPrepareBillboard(){
		// Passes 0.0f as the extra argument, as ShowStarterPackHard does.
		UpsightController.instance.PrepareBillboard (UpsightMilestone.TimedOffer, 0.0f);
	}

	public void ButtonRegisterForPush(){
		UpsightController.instance.RegisterForPush ();
	}

	public void ButtonUnregisterForPush(){
		UpsightController.instance.UnregisterForPush ();
	}
}
