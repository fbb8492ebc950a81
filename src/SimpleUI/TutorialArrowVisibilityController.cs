/*
 * Shows or hides the tutorial arrow by setting a canvas group's alpha according to which UI
 * elements are open. It subscribes to UIElement's static open and exit events from Start until
 * OnDestroy, records open element types in a list, and re-checks visibility after each change. The
 * arrow shows when nothing is open or there is no tutorial step. Otherwise it shows only if the
 * latest remaining element is listed in the current step's pointerVisibleOnPopups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SimpleUI
{
    public class TutorialArrowVisibilityController : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup canvasGroup;

        /// <summary>
        /// Kept in opening order with duplicates allowed; Remove drops only the first match, so the
        /// last entry is the most recently opened element still recorded.
        /// </summary>
        private List <UIElement.UIElementType> openPopups = new List<UIElement.UIElementType>();

        #region UNITY_CALLBACKS

        private void Start()
        {
            UIElement.onUIElementOpen += OnUIElementOpen;
            UIElement.onUIElementExit += OnUIElementExit;
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the static events from calling into this destroyed component.
            UIElement.onUIElementOpen -= OnUIElementOpen;
            UIElement.onUIElementExit -= OnUIElementExit;
        }

        #endregion

        private void OnUIElementOpen(UIElement.UIElementType uiElementType)
        {
            openPopups.Add(uiElementType);

            CheckArrowVisibility();
        }

        private void OnUIElementExit(UIElement.UIElementType uiElementType)
        {
            if(openPopups.Contains(uiElementType))
            {
                openPopups.Remove(uiElementType);
            }

            CheckArrowVisibility();
        }

        private void CheckArrowVisibility()
        {
            if(openPopups.Count == 0)
            {
                SetArrowVisible(true);

                return;
            }

            if(TutorialUIController.Instance == null || TutorialUIController.Instance.currentStep == null)
            {
                SetArrowVisible(true);

                return;
            }

            if(TutorialUIController.Instance.currentStep.pointerVisibleOnPopups == null || TutorialUIController.Instance.currentStep.pointerVisibleOnPopups.Length == 0)
            {
                SetArrowVisible(false);

                return;
            }

            for(int i = 0; i < TutorialUIController.Instance.currentStep.pointerVisibleOnPopups.Length; i++)
            {
                // Only the last entry is compared, so with A then B open, B must be listed for the
                // arrow to show.
                if(openPopups[openPopups.Count - 1] == TutorialUIController.Instance.currentStep.pointerVisibleOnPopups[i])
                {
                    SetArrowVisible(true);

                    return;
                }
            }

            SetArrowVisible(false);
        }

        private void SetArrowVisible(bool setVisible)
        {
            // Only alpha changes here, so the group's raycast and interactable settings stay as
            // they are.
            canvasGroup.alpha = (setVisible) ? 1 : 0;
        }
    }
}
