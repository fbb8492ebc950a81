/*
 * Hint that leads to the producer of a medicine a patient needs. Init enables it only while the
 * badge controller reports that the medicine is needed. A probe table must be ready to seed. A
 * machine must be working, have a free slot and have the prerequisites in storage.
 */
using UnityEngine;
using System.Collections.Generic;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class PatientMedicineHint : Hint
	{
		public HospitalCharacterInfo patient;
		public MedicineRef medicine;
		
		private ProbeTable hintProbe;

		public PatientMedicineHint(MedicineRef medicine, HospitalCharacterInfo patient = null)
		{
			this.patient = patient;
			this.medicine = medicine;
			this.hintType = HintType.MedicineNeededToHeal;
			MedicineDatabaseEntry medEntry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			if(medEntry!=null)
			{
				this.hintName = medEntry.Name;
				if(medEntry.producedIn!=null)
				{
					this.activeObjectTag = medEntry.producedIn.Tag;
				}
			}

			SetPriority(hintType);
		}
		
		/// <summary>
		/// This constructor sets no medicine and no tag. The hint then depends only on the patient
		/// for equality.
		/// </summary>
		public PatientMedicineHint(HospitalCharacterInfo patient)
		{
			this.patient = patient;
			this.hintType = HintType.MedicineNeededToHeal;

			SetPriority(hintType);
		}

		public override bool Init ()
		{

			// A count of 0 disables the hint and returns false.
			if (MedicineBadgeHintsController.Get().GetMedicineNeededToHealCount(medicine) > 0)
			{
				if(activeObjectTag == "ProbTab")
				{
					if(hintProbe==null || (hintProbe!=null && !hintProbe.ReadyToSeed()))
					{
						hintProbe = GetReadyToSeedProbeTable();
					}
					if(hintProbe!=null) 
					{
						isEnable = true;
					}
					else
					{
						isEnable = false;
					}
					// For probe tables the result is isEnable itself, so the hint reports failure
					// when no table is ready.
					return isEnable;
				}
				else
				{
					RotatableObject r = GetHintRotatable();
					if(r!=null && r.state == RotatableObject.State.working) 
					{	
						MedicineProductionMachine m = r as MedicineProductionMachine;
						if(m!=null)
						{
							// A machine needs both a free slot and the prerequisite medicines in
							// storage.
							isEnable = m.HasFreeSlotsForProduction() && MedicineBadgeHintsController.Get().CheckMedicineHasPrerequisitesInStorage(medicine);
						}
						else
						{
							isEnable = true;
						}
					}
					else 
					{
						isEnable = false;
					}
				}
				return true;
			}
			isEnable = false;
			return false;
		}

		public override RotatableObject GetHintRotatable()
		{
			if(activeObjectTag == "ProbTab")
			{
				// The cached table is refreshed when it has stopped being ready to seed.
				if(hintProbe==null || (hintProbe!=null && !hintProbe.ReadyToSeed()))
				{
					hintProbe = GetReadyToSeedProbeTable();
				}
				return hintProbe;
			}
			else
			{
				return base.GetHintRotatable ();
			}
		}

		private ProbeTable GetReadyToSeedProbeTable()
		{
			List<ProbeTable> tables = HospitalAreasMapController.Map.allProbeTableOnMap;
			if (tables != null && tables.Count > 0)
			{
				for(int i=0; i<tables.Count; i++)
				{
					// Returns the first table in map order that is ready to seed, or null.
					if (tables[i].ReadyToSeed ())
					{
						return tables[i];
					}
				}
			}
			return null;
		}

		public static bool operator == (PatientMedicineHint a, PatientMedicineHint b)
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
			
			// && binds tighter than ||, so there are three ways to match. The first is the same
			// type, medicine and patient. The second is no patient on either side with the same
			// medicine. The third is the same non-null patient. Two hints for one patient but
			// different medicines are therefore equal.
			if (a.hintType == b.hintType && a.medicine==b.medicine && a.patient==b.patient || 
					(a.patient ==null && b.patient ==null && a.medicine == b.medicine) || (a.patient != null && a.patient == b.patient))
			{
				return true;
			}
			return false;
		}
		
		public static bool operator != (PatientMedicineHint a, PatientMedicineHint b)
		{
			return !(a == b);
		}
	}
}
