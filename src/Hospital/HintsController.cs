/*
 * Keeps a priority-ordered list of gameplay hints, shows the best one on an animated hint button,
 * and points a tutorial indicator and the camera at the object the hint refers to.
 * StartUpdateHints seeds the list and starts a once-a-second loop that refreshes the indicator or,
 * after a 12-second wait, calls ShowButton, which picks currentHint with GetFirstEnableHint. Open
 * marks that hint as shown and opens the hint UI, and SetHintIndicator then points at its target.
 * The Add, Remove and Update methods re-initialise hints and tear down the button, indicator and
 * currentHint whenever the current hint is removed or becomes disabled. doctorMedicineHints
 * mirrors the DoctorNeedElixirProduction entries of hintList, so that only the lowest medicine
 * count among them stays enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MovementEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hospital
{
    public class HintsController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so Get returns null before any instance has woken, and returns the
        /// most recent instance if more than one wakes.
        /// </summary>
        private static HintsController instance;
        /// <summary>
        /// Kept in ascending priority order by SortHintsByPriority; hints already shown are pushed
        /// toward the end by that sort and by ResetHintAfterShow, so list order decides which hint
        /// GetFirstEnableHint picks.
        /// </summary>
        public List<Hint> hintList = new List<Hint>();
        /// <summary>
        /// Subset of hintList: entries are added in AddHint, removed in RemoveHint and cleared in
        /// RemoveAllHints, so the two lists must be changed together.
        /// </summary>
        private List<DoctorMedicineHint> doctorMedicineHints = new List<DoctorMedicineHint>();

        /// <summary>
        /// Chosen by ShowButton; set back to null whenever that hint is removed, disabled or its
        /// indicator is hidden, and every method that reads it checks it for null first.
        /// </summary>
        public Hint currentHint = null;

        /// <summary>
        /// Visibility is driven by the Animator bools IsVisible and IsResize, and ShowButton writes
        /// the hint type name into the TextMeshProUGUI on child index 2.
        /// </summary>
        public GameObject hintButton;
        public Image hintIconImage;
        public GameObject hintCureIcon;
        public HintTutorialArrow hintTutorialArrow;
        /// <summary>
        /// ShowButton indexes this list from 0 to 4 by hint type, so it needs at least five
        /// sprites.
        /// </summary>
        public List<Sprite> buttonIcons;

        /// <summary>
        /// While true, the update loop does not hide the button when no hint can be shown; it is
        /// only ever set to false in this class.
        /// </summary>
        public bool isHintScreenVisible;
        /// <summary>
        /// While true, the update loop redraws the indicator every second and does not schedule
        /// ShowButton; SetHintIndicator and the building case of ShowHintAndMove set it.
        /// </summary>
        public bool isHintArrowVisible;
        /// <summary>
        /// Handle to the running loop, kept so StartUpdateHints and RemoveAllHints can stop it;
        /// without it a restart would leave two loops running.
        /// </summary>
        public IEnumerator<float> hintsArrowCorountine;

        public static HintsController Get()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
            this.isHintScreenVisible = false;
            this.isHintArrowVisible = false;
            this.currentHint = null;
        }

        /// <summary>
        /// The order matters: the list is seeded and the button hidden before the loop starts, and
        /// any previous loop is killed first so only one loop calls ShowButton.
        /// </summary>
        public void StartUpdateHints()
        {
            LoadBuildingHints();
            HideButton();
            
            if (hintsArrowCorountine != null)
            {
                Timing.KillCoroutine(hintsArrowCorountine);
                hintsArrowCorountine = null;
            }
            
            hintsArrowCorountine = Timing.RunCoroutine(this.UpdateHintsArrow());
        }
        
        /// <summary>
        /// Adds a BuildingHint for the EyeDropsLab tag only while no such object stands on the map
        /// and its drawer entry is unlocked at the player's current level; AddHint still drops it
        /// in visiting mode.
        /// </summary>
        private void LoadBuildingHints()
        {
            if (!HospitalAreasMapController.Map.FindRotatableObjectExist("EyeDropsLab"))
            {
                ShopRoomInfo hintObjectInfo = HospitalAreasMapController.Map.drawerDatabase.GetObjectInfoWithTag("EyeDropsLab");
                if (hintObjectInfo != null && hintObjectInfo.unlockLVL <= GameState.Get().actualLevel)
                {
                    BuildingHint buildingHint = new BuildingHint(hintObjectInfo);
                    AddHint(buildingHint);
                }
            }
        }

        /// <summary>
        /// Makes two passes in list order. The first returns the earliest hint that is enabled and
        /// not yet shown. If there is none, the second clears showed on every enabled hint and
        /// returns the last of them. Example: [A enabled+shown, B disabled, C enabled+shown]
        /// returns C and resets A and C, so the next call returns A. Returns null when the list is
        /// empty or no hint is enabled.
        /// </summary>
        public Hint GetFirstEnableHint()
        {
            if (this.hintList != null && this.hintList.Count > 0)
            {
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    if (this.hintList.ElementAt(i).isEnable && !this.hintList.ElementAt(i).showed)
                    {
                        return this.hintList.ElementAt(i);
                    }
                }

                Hint hint = null;
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    if (this.hintList.ElementAt(i).isEnable && this.hintList.ElementAt(i).showed)
                    {
                        hint = this.hintList.ElementAt(i);
                        this.hintList.ElementAt(i).showed = false;
                    }
                }

                return hint;
            }

            return null;
        }

        public void RemoveHint(Hint hint, int toReset = 1, bool resetAll = false)
        {
            // Collects every hint whose runtime type is the given hint's type or derives from it,
            // then removes the entries that equal the given hint under the == of the matching hint
            // class. Only CollectHint and the DoctorNeedElixirProduction, BuildingRotatableObject,
            // MedicineNeededToHeal and PatientWaitingForHeal types are handled; other types remove
            // nothing.
            Type hintType = hint.GetType();
            // Removal below acts on hintList, not on this filtered copy, so the loop index over
            // sameTypeHints stays valid.
            List<Hint> sameTypeHints = this.hintList.Where(m => hintType.IsAssignableFrom(m.GetType())).ToList();
            
            // Counts removals. The loop returns once counter reaches toReset, unless resetAll is
            // true. With the default toReset of 1, or with 0, exactly one match is removed;
            // resetAll removes every match.
            int counter = 0;
            if (sameTypeHints != null && sameTypeHints.Count > 0)
            {
                for (int i = 0; i < sameTypeHints.Count; i++)
                {
                    // Checked by class before any hintType test, so a CollectHint always takes
                    // this branch whatever its hintType is.
                    if (hint is CollectHint)
                    {
                        if ((CollectHint)hint == (CollectHint)sameTypeHints[i])
                        {
                            // A current hint being removed first has its indicator, button and
                            // currentHint torn down, so the UI never points at a hint that is
                            // gone.
                            if (sameTypeHints[i] == currentHint)
                            {
                                this.TryToHideIndicator();
                                this.currentHint = null;
                                this.HideButton();
                            }
                            this.hintList.Remove(sameTypeHints[i]);
                            counter++;
                            if (counter >= toReset && !resetAll)
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (hint.hintType == HintType.DoctorNeedElixirProduction)
                        {
                            if ((DoctorMedicineHint)hint == (DoctorMedicineHint)sameTypeHints[i])
                            {
                                if (sameTypeHints[i] == currentHint)
                                {
                                    this.TryToHideIndicator();
                                    this.currentHint = null;
                                    this.HideButton();
                                }
                                this.hintList.Remove(sameTypeHints[i]);
                                // Removed from the mirror list too, so RecalcDoctorMedsNeededHints
                                // stops counting this hint.
                                this.doctorMedicineHints.Remove((DoctorMedicineHint)sameTypeHints[i]);
                                counter++;
                                if (counter >= toReset && !resetAll)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (hint.hintType == HintType.BuildingRotatableObject)
                            {
                                if ((BuildingHint)hint == (BuildingHint)sameTypeHints[i])
                                {
                                    if (sameTypeHints[i] == currentHint)
                                    {
                                        this.TryToHideIndicator();
                                        this.currentHint = null;
                                        this.HideButton();
                                    }
                                    this.hintList.Remove(sameTypeHints[i]);
                                    counter++;
                                    if (counter >= toReset && !resetAll)
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (hint.hintType == HintType.MedicineNeededToHeal)
                                {
                                    if ((PatientMedicineHint)hint == (PatientMedicineHint)sameTypeHints[i])
                                    {
                                        if (sameTypeHints[i] == currentHint)
                                        {
                                            this.TryToHideIndicator();
                                            this.currentHint = null;
                                            this.HideButton();
                                        }
                                        this.hintList.Remove(sameTypeHints[i]);
                                        counter++;
                                        if (counter >= toReset && !resetAll)
                                        {
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    if (hint.hintType == HintType.PatientWaitingForHeal)
                                    {
                                        if ((PatientStatusHint)hint == (PatientStatusHint)sameTypeHints[i])
                                        {
                                            if (sameTypeHints[i] == currentHint)
                                            {
                                                this.TryToHideIndicator();
                                                this.currentHint = null;
                                                this.HideButton();
                                            }
                                            this.hintList.Remove(sameTypeHints[i]);
                                            counter++;
                                            if (counter >= toReset && !resetAll)
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            sameTypeHints = null;
        }

        /// <summary>
        /// Re-initialises every hint of the given type. Through UpdateCurrentHint, the current hint
        /// is torn down if it turns disabled, or in every case when updateAnyway is true.
        /// </summary>
        public void UpdateHintsWithType(HintType hintType, bool updateAnyway = false)
        {
            if (this.hintList != null && this.hintList.Count > 0)
            {
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    if (this.hintList.ElementAt(i).hintType == hintType)
                    {
                        this.UpdateCurrentHint(this.hintList.ElementAt(i), updateAnyway);
                    }
                }
            }
        }

        /// <summary>
        /// Calls Init to refresh the hint, then reads isEnable. Hints that are not current are only
        /// refreshed. The current hint has its indicator, button and currentHint cleared when it is
        /// now disabled, or when updateAnyway is true.
        /// </summary>
        public void UpdateCurrentHint(Hint hint, bool updateAnyway = false)
        {
            if (hint != null)
            {
                hint.Init();
                if (hint == currentHint)
                {
                    if (!hint.isEnable || updateAnyway)
                    {
                        this.TryToHideIndicator();
                        this.currentHint = null;
                        this.HideButton();
                    }
                }
            }
        }

        /// <summary>
        /// Same as UpdateCurrentHint without updateAnyway, but limited to the five medicine-,
        /// doctor-, probe-table- and collection-related types; other hints are left untouched, not
        /// even re-initialised.
        /// </summary>
        public void UpdateCurrentHintWithMedicineCount(Hint hint)
        {
            if (hint != null)
            {
                if (hint.hintType == HintType.MedicineNeededToHeal || hint.hintType == HintType.DoctorNeedElixirProduction
                    || hint.hintType == HintType.DoctorQueue || hint.hintType == HintType.MedicineWaitingForGet
                    || hint.hintType == HintType.ProbeTableWaitingForCollect)
                {
                    hint.Init();
                    if (hint == currentHint)
                    {
                        if (!hint.isEnable)
                        {
                            this.TryToHideIndicator();
                            this.currentHint = null;
                            this.HideButton();
                        }
                    }
                }
            }
        }

        public void UpdateAllHintsWithMedicineCount()
        {
            if (this.hintList != null && this.hintList.Count > 0)
            {
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    this.UpdateCurrentHintWithMedicineCount(this.hintList.ElementAt(i));
                }
            }

            // Runs after every hint has been re-initialised, so the comparison uses fresh
            // medsCounter values.
            this.RecalcDoctorMedsNeededHints();
        }

        /// <summary>
        /// First finds the smallest medsCounter among enabled doctor hints, then disables every
        /// enabled one whose count differs. Example: enabled counts 3, 5, 3 leave both 3s enabled
        /// and disable the 5. Disabled hints are skipped in both passes and never re-enabled here.
        /// With no enabled hint the minimum stays int.MaxValue and nothing changes.
        /// </summary>
        public void RecalcDoctorMedsNeededHints()
        {
            var minNeededMeds = int.MaxValue;

            if (this.doctorMedicineHints != null && this.doctorMedicineHints.Count > 0)
            {
                for (int i = 0; i < this.doctorMedicineHints.Count; i++)
                {
                    if (this.doctorMedicineHints[i].medsCounter < minNeededMeds && this.doctorMedicineHints[i].isEnable)
                    {
                        minNeededMeds = this.doctorMedicineHints[i].medsCounter;
                    }
                }

                for (int i = 0; i < this.doctorMedicineHints.Count; i++)
                {
                    if (this.doctorMedicineHints[i].medsCounter != minNeededMeds && this.doctorMedicineHints[i].isEnable)
                    {
                        this.doctorMedicineHints[i].isEnable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the current hint to the end of the list so the next GetFirstEnableHint prefers
        /// other hints. Patient-waiting and coin hints keep their place, and a list of one hint is
        /// left as is.
        /// </summary>
        public void ResetHintAfterShow()
        {
            if (this.currentHint != null && this.hintList != null && this.hintList.Count > 1)
            {
                if (this.currentHint.hintType == HintType.PatientWaitingForHeal ||
                    this.currentHint.hintType == HintType.CoinWaitingForGet) return;

                Hint hint = currentHint;
                this.hintList.Remove(currentHint);
                this.hintList.Add(hint);
            }
        }

        /// <summary>
        /// Re-enables every hint bound to the tag; it changes neither showed, currentHint nor the
        /// button.
        /// </summary>
        public void EnableHintsWithTag(string Tag)
        {
            if (this.hintList != null && this.hintList.Count > 0)
            {
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    if (this.hintList.ElementAt(i).activeObjectTag == Tag)
                    {
                        this.hintList.ElementAt(i).isEnable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Also stops the update loop, so hints are not offered again until StartUpdateHints runs
        /// again.
        /// </summary>
        public void RemoveAllHints()
        {
            this.HideButton();
            this.isHintScreenVisible = false;
            this.isHintArrowVisible = false;
            this.currentHint = null;
            this.hintList.Clear();
            this.doctorMedicineHints.Clear();
            
            if (hintsArrowCorountine != null)
            {
                Timing.KillCoroutine(hintsArrowCorountine);
                hintsArrowCorountine = null;
            }
        }

        /// <summary>
        /// Nothing is added in visiting mode. A PatientStatusHint is kept only if its Init returns
        /// true, while every other hint is added whatever Init returns. Duplicates are not checked.
        /// </summary>
        public void AddHint(Hint newHint)
        {
            if (HospitalAreasMapController.Map.VisitingMode) return;
            
            if (newHint is PatientStatusHint)
            {
                if (newHint.Init())
                {
                    this.hintList.Add(newHint);
                }
            }
            else
            {
                newHint.Init();
                this.hintList.Add(newHint);
            }

            if (newHint.hintType == HintType.DoctorNeedElixirProduction)
            {
                // The cast relies on every DoctorNeedElixirProduction hint being a
                // DoctorMedicineHint.
                this.doctorMedicineHints.Add((DoctorMedicineHint) newHint);
            }

            // Resorting after each add keeps priority order without a separate sort step anywhere
            // else.
            this.SortHintsByPriority();
        }

        /// <summary>
        /// Acts only while the arrow is on and the tutorial is in its free-play state. A drawer
        /// building hint is handed to TryToHideHintForDrawer, which also stops the blink and hides
        /// the button; any other hint only has the arrow flag and currentHint cleared here.
        /// </summary>
        public void TryToHideIndicator()
        {
            if (isHintArrowVisible && TutorialUIController.Instance.IsAnyOfTutorialScreenClosedAndItsFreePlayStep() == true)
            {
                TutorialUIController.Instance.HideIndicator();

                //Hide hint for drawer icon blink
                if (!TryToHideHintForDrawer())
                {
                    this.isHintArrowVisible = false;
                    this.currentHint = null;
                }
            }
        }

        /// <summary>
        /// Drops patient hints whose cure check fails without being flagged absolutelyWrong. Hints
        /// with a null patient, a possible cure or that flag set are kept. Nothing changes in
        /// visiting mode.
        /// </summary>
        public void UpdateAllHintsWithPatientsStatus()
        {
            if (HospitalAreasMapController.Map.VisitingMode) return;
            
            if (this.hintList != null && this.hintList.Count > 0)
            {
                // Walks backwards so removing the entry at i does not shift the entries still to
                // be visited.
                for (int i = this.hintList.Count - 1; i >= 0; i--)
                {
                    if (this.hintList.ElementAt(i) is PatientStatusHint)
                    {
                        PatientStatusHint patientStatusHint = this.hintList.ElementAt(i) as PatientStatusHint;
                        bool absolutelyWrong;
                        if (patientStatusHint.patient != null)
                        {
                            bool result = patientStatusHint.patient.CheckCurePosible(out absolutelyWrong);
                            if (!result && !absolutelyWrong)
                            {
                                if (this.hintList.ElementAt(i) == currentHint)
                                {
                                    this.TryToHideIndicator();
                                    this.currentHint = null;
                                    this.HideButton();
                                }

                                this.hintList.Remove(this.hintList.ElementAt(i));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when a hint has the same type, tag and patient. Hints matching type and tag are
        /// read as PatientStatusHint to compare their patient with pat.
        /// </summary>
        public bool isExistAnyOtherOfSameType(HintType hintType, HospitalCharacterInfo pat, string activeObjectTag)
        {
            if (this.hintList != null && this.hintList.Count > 0)
            {
                for (int i = 0; i < this.hintList.Count; i++)
                {
                    if (this.hintList.ElementAt(i).hintType == hintType &&
                        this.hintList.ElementAt(i).activeObjectTag == activeObjectTag &&
                        (this.hintList.ElementAt(i) as PatientStatusHint).patient == pat)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A head hint that was already shown is taken out before sorting and appended afterwards,
        /// so a new hint never leaves it on top. OrderBy is stable, so equal priorities keep their
        /// order. Example: [A p2 shown, B p1, C p2] becomes [B, C, A].
        /// </summary>
        private void SortHintsByPriority()
        {
            if (this.hintList.Count <= 1) return;

            Hint firstHint = this.hintList[0];

            if (firstHint.showed)
            {
                this.hintList.Remove(firstHint);
            }

            List<Hint> sortedList = this.hintList.OrderBy(x => x.priority).ToList();
            // Refills the same list object instead of replacing it, so any reference held to
            // hintList stays valid.
            this.hintList.Clear();
            for (int i = 0; i < sortedList.Count; i++)
            {
                this.hintList.Add(sortedList[i]);
            }

            if (firstHint.showed)
            {
                this.hintList.Add(firstHint);
            }

            sortedList.Clear();
            sortedList = null;
        }

        /// <summary>
        /// Unity coroutine that waits half a second before playing the hint sound.
        /// </summary>
        private IEnumerator PlayHintSound()
        {
            yield return new WaitForSeconds(0.5f);
            SoundsController.Instance.PlayEmmaHint();
        }

        /// <summary>
        /// Acts only when hints exist, the tutorial is in free play and the button is not already
        /// visible. Picking the hint can reset showed flags through GetFirstEnableHint, and without
        /// any enabled hint the button is hidden.
        /// </summary>
        public void ShowButton()
        {
            if (this.hintList.Count > 0 && TutorialUIController.Instance.IsAnyOfTutorialScreenClosedAndItsFreePlayStep() == true &&
                this.hintButton.GetComponent<Animator>().GetBool("IsVisible") == false)
            {
                this.currentHint = this.GetFirstEnableHint();

                if (this.currentHint != null)
                {
                    this.hintButton.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = currentHint.hintType.ToString();
                    this.hintButton.SetActive(true);
                    this.hintButton.GetComponent<Animator>().SetBool("IsVisible", true);
                    hintTutorialArrow.SetArrow();
                    // Reset first so the cure icon only appears for the patient-waiting case
                    // below; types with no case keep the previous sprite.
                    this.hintCureIcon.SetActive(false);

                    switch (currentHint.hintType)
                    {
                        case HintType.DoctorNeedElixirProduction:
                            this.hintIconImage.sprite = this.buttonIcons[0];
                            break;
                        case HintType.DoctorQueue:
                            this.hintIconImage.sprite = this.buttonIcons[0];
                            break;
                        case HintType.CoinWaitingForGet:
                            this.hintIconImage.sprite = this.buttonIcons[1];
                            break;
                        case HintType.MedicineNeededToHeal:
                            this.hintIconImage.sprite = this.buttonIcons[3];
                            break;
                        case HintType.PatientWaitingForHeal:
                            this.hintIconImage.sprite = this.buttonIcons[2];
                            this.hintCureIcon.SetActive(true);
                            break;
                        case HintType.MedicineWaitingForGet:
                            this.hintIconImage.sprite = this.buttonIcons[3];
                            break;
                        case HintType.ProbeTableWaitingForCollect:
                            this.hintIconImage.sprite = this.buttonIcons[3];
                            break;
                        case HintType.BuildingRotatableObject:
                            this.hintIconImage.sprite = this.buttonIcons[4];
                            break;
                    }

                    // IsResize draws attention only to hints the player has not opened yet.
                    if (!currentHint.showed)
                    {
                        this.hintButton.GetComponent<Animator>().SetBool("IsResize", true);
                    }
                    else
                    {
                        this.hintButton.GetComponent<Animator>().SetBool("IsResize", false);
                    }

                    // The hint is re-initialised right after being shown, so a hint that has
                    // become disabled hides the button again at once.
                    this.UpdateCurrentHintWithMedicineCount(currentHint);
                }
                else
                {
                    this.HideButton();
                }
            }
        }

        /// <summary>
        /// Does not clear currentHint; callers that drop the hint clear it themselves.
        /// </summary>
        public void HideButton()
        {
            this.hintButton.GetComponent<Animator>().SetBool("IsVisible", false);
            this.hintButton.GetComponent<Animator>().SetBool("IsResize", false);
            hintTutorialArrow.SetArrow();
        }

        /// <summary>
        /// Redraws the indicator for the current hint without moving the camera, under the same
        /// free-play and arrow conditions as the update loop.
        /// </summary>
        public void UpdateHintArrow()
        {
            if (isHintArrowVisible && this.hintList.Count > 0 && currentHint != null &&
                    TutorialUIController.Instance.IsAnyOfTutorialScreenClosedAndItsFreePlayStep() == true)
            {
                this.ShowHintIndicator(currentHint);
            }
        }

        /// <summary>
        /// Returns false when an indicator is already visible, or when the hint has no map object
        /// and is not a building hint. Medicine and doctor cases do nothing while their object is
        /// still being built, yet still return true.
        /// </summary>
        public bool ShowHintAndMove(Hint hint)
        {
            if (!TutorialUIController.Instance.IsIndicatorVisible)
            {
                RotatableObject objForHint = hint.GetHintRotatable();

                // Example: the padding passed to the camera move is 7 on tablets and 5 on phones.
                float hitPadding = 7f;
                if (ExtendedCanvasScaler.isPhone())
                {
                    hitPadding -= 2;
                }

                if (objForHint != null)
                {
                    switch (hint.hintType)
                    {
                        case HintType.MedicineNeededToHeal:
                            if (objForHint.state != RotatableObject.State.building)
                            {
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                // Most cases aim the camera at the object offset by (2, 0, 2); the
                                // probe-table and default cases aim at the object itself.
                                ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position + new Vector3(2, 0, 2), 1f, true, true, hitPadding);
                            }
                            break;
                        case HintType.PatientWaitingForHeal:
                            if ((hint as PatientStatusHint).patient != null)
                            {
                                TutorialUIController.Instance.ShowHintIndictator((hint as PatientStatusHint).patient.GetComponent<HospitalPatientAI>());
                                ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint((hint as PatientStatusHint).patient.gameObject.transform.position + new Vector3(2, 0, 2), 1f, true, true, hitPadding);
                            }
                            break;
                        case HintType.ProbeTableWaitingForCollect:
                            TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                            ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position, 1f, true, true, hitPadding);
                            break;
                        case HintType.DoctorNeedElixirProduction:
                            if (objForHint.state != RotatableObject.State.building)
                            {
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position + new Vector3(2, 0, 2), 1f, true, true, hitPadding);
                            }
                            break;
                        case HintType.CoinWaitingForGet:
                            TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                            ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position + new Vector3(2, 0, 2), 1f, true, true, hitPadding);
                            break;
                        case HintType.DoctorQueue:
                            TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                            ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position + new Vector3(2, 0, 2), 1f, true, true, hitPadding);
                            break;
                        case HintType.BuildingRotatableObject://Show blink for drawer
                            // The object is already on the map, so only the arrow flag is set and
                            // no indicator is shown.
                            isHintArrowVisible = true;
                            break;
                        default:
                            TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                            ReferenceHolder.Get().engine.MainCamera.SmoothMoveToPoint(objForHint.transform.position, 1f, true, true, hitPadding);
                            break;
                    }

                    return true;
                }
                else
                {
                    // The building is not placed yet, so the drawer is opened and scrolled to the
                    // item carrying the hint's tag, which then blinks.
                    if (hint.hintType == HintType.BuildingRotatableObject)
                    {
                        UIDrawerController drawer = UIController.get.drawer;
                        UIController.get.drawer.ToggleVisible(1);

                        // Stops at the first item with that tag; true is returned even when no
                        // item matches.
                        foreach (UIDrawerController.DrawerRotationItem drawerRotationItem in drawer.AllDrawerItems)
                        {
                            if (drawerRotationItem.drawerItem.GetInfo.infos.Tag == hint.activeObjectTag)
                            {
                                drawer.CenterToItem(drawerRotationItem.drawerItem.GetComponent<RectTransform>(), false);
                                TutorialUIController.Instance.BlinkImage(drawerRotationItem.drawerItem.image, 1.3f, true);
                                break;
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Handles only a current building hint with the arrow on: it stops the drawer blink,
        /// clears the arrow flag and currentHint and hides the button. It returns false otherwise
        /// so callers can fall back.
        /// </summary>
        public bool TryToHideHintForDrawer()
        {
            if (currentHint != null && isHintArrowVisible && currentHint.hintType == HintType.BuildingRotatableObject)
            {
                TutorialUIController.Instance.StopBlinking();
                this.isHintArrowVisible = false;
                this.currentHint = null;
                this.HideButton();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows only the indicator, never moving the camera or opening the drawer, so a building
        /// hint without a map object returns false. True is returned once an object exists, even
        /// when a patient hint has no patient to point at.
        /// </summary>
        public bool ShowHintIndicator(Hint hint)
        {
            if (!TutorialUIController.Instance.IsIndicatorVisible)
            {
                if (hint != null)
                {
                    RotatableObject objForHint = hint.GetHintRotatable();
                    if (objForHint != null)
                    {
                        switch (hint.hintType)
                        {
                            case HintType.MedicineNeededToHeal:
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                break;
                            case HintType.PatientWaitingForHeal:
                                if ((hint as PatientStatusHint).patient != null)
                                {
                                    TutorialUIController.Instance.ShowHintIndictator((hint as PatientStatusHint).patient.gameObject);
                                }

                                break;
                            case HintType.ProbeTableWaitingForCollect:
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                break;
                            case HintType.DoctorNeedElixirProduction:
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                break;
                            default:
                                TutorialUIController.Instance.ShowHintIndictator(objForHint, false);
                                break;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Marking the hint as shown makes GetFirstEnableHint skip it and lets SortHintsByPriority
        /// move it back; without a current hint the button is just hidden.
        /// </summary>
        public void Open()
        {
            if (this.currentHint != null)
            {
                this.currentHint.showed = true;
                TutorialUIController.Instance.OpenHintUI(this.currentHint.hintType, this.currentHint.hintName);
            }
            else
            {
                this.HideButton();
            }
        }

        public void SetHintIndicator()
        {
            if (this.currentHint != null)
            {
                // Set before pointing so the update loop keeps redrawing the indicator. If nothing
                // could be shown, the hint is re-initialised instead and the flag stays set.
                this.isHintArrowVisible = true;
                if (!ShowHintAndMove(this.currentHint))
                {
                    this.currentHint.Init();
                }
            }
        }

        /// <summary>
        /// Checks once per second and ends for good when the level is above 7 or the hint system is
        /// off; only StartUpdateHints starts it again.
        /// </summary>
        IEnumerator<float> UpdateHintsArrow()
        {
            while (true)
            {
                yield return Timing.WaitForSeconds(1f);

                if (GameState.Get().actualLevel > 7 || !CampaignConfig.hintSystemEnabled)
                {
                    yield break;
                }

                if (this.hintList != null && this.hintList.Count > 0 &&
                    TutorialUIController.Instance.IsAnyOfTutorialScreenClosedAndItsFreePlayStep() == true)
                {
                    // Skipped while any hover is active, so the indicator does not appear over it.
                    if (this.isHintArrowVisible && !UIController.get.isAnyHoverActive())
                    {
                        this.ShowHintIndicator(currentHint);
                    }

                    // After the extra 12-second wait the conditions may have changed; ShowButton
                    // checks its own guards again.
                    if (!this.isHintArrowVisible && !hintButton.GetComponent<Animator>().GetBool("IsVisible") &&
                        !TutorialUIController.Instance.isHintUILoadingORvisible())
                    {
                        yield return Timing.WaitForSeconds(12f); //wait 12 sec and set hint
                        this.ShowButton();
                    }
                }
                else
                {
                    // With no hints or outside free play the button is hidden, unless the hint
                    // screen is open.
                    if (!this.isHintScreenVisible)
                    {
                        this.HideButton();
                    }
                }
            }
        }
        
        /// <summary>
        /// RemoveAllHints hides the button again and stops the loop; the medicine badge hints are
        /// reset along with this list.
        /// </summary>
        public void Reset()
        {
            HideButton();
            RemoveAllHints();
            MedicineBadgeHintsController.Get().Reset();
        }
    }
}
