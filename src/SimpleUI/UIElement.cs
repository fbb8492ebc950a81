using System;
using UnityEngine;

namespace SimpleUI
{
	/// <summary>
	/// A pop-up: opening shows its GameObject, exiting hides it; both are announced with its type.
	/// </summary>
	public class UIElement : MonoBehaviour
	{
		public enum UIElementType
		{
			None,
			AddCurrency,
			PatientCard,
			Pharmacy,
			GlobalOffers,
			BubbleBoyMinigame,
			BubbleBoyEntryOverlay,
			EpidemyOff,
			HospitalSign,
			Cases,
			BuyResources,
			ReplaceDailyTask,
			DailyQuest,
			VIP,
			Info,
			BillboardAd,
			BreastCancer,
			OtherOffers,
			StorageFull
		}

		public static event Action<UIElementType> onUIElementOpen;
		public static event Action<UIElementType> onUIElementExit;

		public UIElementType uiElementType;
		private bool isOpen;

		/// <summary>
		/// Hides the main UI; with isFadeIn the fade comes up beneath this pop-up, and unless
		/// hovers are preserved, open hovers close.
		/// </summary>
		public virtual void Open(bool isFadeIn = true, bool preservesHovers = false)
		{
			bool wasOpen = isOpen;
			isOpen = true;
			SetVisible(true);
			UIController.get.mainUI.SetActive(false);
			if (!preservesHovers)
				UIController.get.CloseHovers();
			if (isFadeIn)
				Fade.FadeIn();
			if (!wasOpen && onUIElementOpen != null)
				onUIElementOpen(uiElementType);
		}

		/// <summary>
		/// With isFadeOut the fade goes, or moves beneath a pop-up that stays open, and with
		/// hidePopupWithShowMainUI the main UI comes back.
		/// </summary>
		public virtual void Exit(bool isFadeOut = true, bool preservesHovers = true, bool hidePopupWithShowMainUI = true)
		{
			bool wasOpen = isOpen;
			isOpen = false;
			SetVisible(false);
			if (!preservesHovers)
				UIController.get.CloseHovers();
			if (isFadeOut)
				Fade.FadeOut();
			if (hidePopupWithShowMainUI)
				UIController.get.mainUI.SetActive(true);
			if (wasOpen && onUIElementExit != null)
				onUIElementExit(uiElementType);
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}

		/// <summary>
		/// An open pop-up that was made invisible, for another to show over it.
		/// </summary>
		public bool IsHidden()
		{
			return isOpen && !gameObject.activeSelf;
		}

		public void UnHide()
		{
			SetVisible(true);
		}
	}
}
