/*
 * Hint about a patient's status at a tagged object. Only the Cured status is handled. Init
 * disables the hint while the hints controller reports another hint of the same type for that
 * patient and tag.
 */
using UnityEngine;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class PatientStatusHint : Hint
	{

		#region PATIENT_STATUS

		public enum PatientStatus
		{
			Default,
			New,
			Cured,
			Diagnosable,
			Diagnozed
		}

		#endregion PATIENT_STATUS

		public PatientStatusHint.PatientStatus patientStatus;
		
		public HospitalCharacterInfo patient;
		
		public PatientStatusHint (HospitalCharacterInfo patient, PatientStatusHint.PatientStatus patientStatus, string activeObjectTag)
		{
			this.patient = patient;
			this.isEnable = true;
			
			this.patientStatus = patientStatus;
			// Every status other than Cured gets the Default type and logs an error.
			if (patientStatus == PatientStatusHint.PatientStatus.Cured)
			{
				this.hintType = HintType.PatientWaitingForHeal;
			}
			else
			{
				this.hintType = HintType.Default;
				Debug.LogError("Status nie jest obsluzony - for the future");
			}
			this.activeObjectTag = activeObjectTag;
			SetPriority(hintType);
		}
		


		/// <summary>
		/// The result equals isEnable, so a hint that duplicates another one reports false.
		/// </summary>
		public override bool Init ()
		{
			if (HintsController.Get().isExistAnyOtherOfSameType(this.hintType, patient, activeObjectTag))
			{
				isEnable = false;
			}
			else
			{
				isEnable = true;
			}
			return isEnable;
		}

		public static bool operator == (PatientStatusHint a, PatientStatusHint b)
		{
			if (System.Object.ReferenceEquals (a, b))
			{
				return true;
			}
			
			//One is null:
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			
			// All four of type, status, tag and patient must match.
			if (a.hintType == b.hintType 
			    && a.patientStatus == b.patientStatus 
			    && a.activeObjectTag == b.activeObjectTag 
			    && a.patient == b.patient)
			{
				return true;
			}
			return false;
		}
		
		public static bool operator != (PatientStatusHint a, PatientStatusHint b)
		{
			return !(a == b);
		}
	}
}
