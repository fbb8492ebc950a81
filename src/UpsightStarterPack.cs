/*
 * Runs the starter-pack offer button and its Upsight billboard. CheckForStarterPack polls every 30
 * seconds until the pack is used. It shows the button when the player is at level 6 or higher, is
 * not visiting, and Upsight has content for the StarterPack milestone. Otherwise it hides the
 * button and reports the milestone. ReportPurchased marks the pack used, which ends the polling.
 */
using UnityEngine;
using System.Collections;

public class UpsightStarterPack : MonoBehaviour {

	public void CheckForStarterPack(){
		Debug.Log ("CheckForStarterPack");

		if (GameState.Get () == null) {
			return;
		}

		if (GameState.Get ().StarterPackUsed) {
			return;
		}

		// CancelInvoke before Invoke keeps just one pending check, so repeated calls do not stack
		// timers. The next check is scheduled before the visiting and level exits, so those exits
		// keep polling alive. Only a missing GameState or a used pack stops it.
		CancelInvoke ("CheckForStarterPack");
		Invoke ("CheckForStarterPack", 30f);

		if (Hospital.HospitalAreasMapController.Map != null) {
			if ( Hospital.HospitalAreasMapController.Map.VisitingMode ) {
				return;
			}
		}

		if (GameState.Get () != null) {
			// Level 6 is the threshold: actualLevel 5 returns, actualLevel 6 continues.
			if (GameState.Get ().actualLevel < 6 || GameState.Get().StarterPackUsed) {
				return;
			}
		} 

		if (UpsightController.instance.IsContentReadyForMilestone (UpsightMilestone.StarterPack)) {
			ShowButton ();
		} else {
			HideButton ();
			UpsightController.instance.ReportMilestone(UpsightMilestone.StarterPack);
			Debug.LogError("CheckForStarterPack unavailable");
		}
	}
	
	public void ShowButton(){
		UIController.get.starterPackButton.SetActive (true);
		// Showing the starter pack hides the timed offer button. UpsightTimedOffer also holds its
		// offer back while this button is active.
		UIController.get.timedOfferButton.SetActive (false);
	}
	
	public void HideButton(){
		UIController.get.starterPackButton.SetActive (false);
	}

	public void PrepareVGP(){
		if (!UpsightController.instance){
			return;
		}

		if (!UpsightController.instance.IsContentReadyForMilestone (UpsightMilestone.StarterPack)) {
			UpsightController.instance.ReportMilestone(UpsightMilestone.StarterPack);
		}
	}

	public void ShowVGP(){
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.VGP;
		UpsightController.instance.ReportFunnelIAPVGP(UpsightFunnelStepIAPVGP.VGPOpen);
		UpsightController.instance.PrepareBillboard (UpsightMilestone.StarterPack);
		UpsightController.instance.ReportMilestone(UpsightMilestone.StarterPack);
	}

	/// <summary>
	/// Does nothing once the pack is used. Otherwise it waits delay seconds and then opens the same
	/// billboard as ShowVGP, but passes 0 as the extra PrepareBillboard argument.
	/// </summary>
	public void ShowStarterPackHard(float delay){
		if ( GameState.Get().StarterPackUsed ){
			return;
		}

		StartCoroutine (ShowHardWithDelay (delay));
	}

	IEnumerator ShowHardWithDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.VGP;
		UpsightController.instance.ReportFunnelIAPVGP(UpsightFunnelStepIAPVGP.VGPOpen);
		UpsightController.instance.PrepareBillboard (UpsightMilestone.StarterPack ,0);
		UpsightController.instance.ReportMilestone (UpsightMilestone.StarterPack);
	}

	public void ReportPurchased(){
		// From now on CheckForStarterPack returns before rescheduling itself.
		GameState.Get ().StarterPackUsed = true;
		HideButton ();
	}
}
