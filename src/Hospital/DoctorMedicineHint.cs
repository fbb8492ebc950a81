/*
 * Hint that asks the player to start producing a medicine a doctor needs. Init turns the hint off
 * from level 7 up. It counts the demand, checks the prerequisites and then checks the producer. A
 * probe table qualifies if one is ready to seed, and a machine qualifies if it is working and has
 * a free slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class DoctorMedicineHint : Hint
	{
		public MedicineRef medicine;
		public string roomTag;

		private ProbeTable hintProbe;
		private bool isProbeTable;

		/// <summary>
		/// Filled by Init. It is the cure count for this medicine plus the count of it in
		/// production that does not need prerequisites.
		/// </summary>
		public int medsCounter;

		#region CONSTRUCTORS

		public DoctorMedicineHint(MedicineRef medicine)
		{
			this.medicine = medicine;
			this.hintType = HintType.DoctorNeedElixirProduction;
			MedicineDatabaseEntry medEntry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			if(medEntry!=null)
			{
				if(medEntry.producedIn!=null)
				{
					this.activeObjectTag = medEntry.producedIn.Tag;
				}
				this.hintName = medEntry.Name;
				this.roomTag = medEntry.doctorRoom.Tag;
			}
			// The tag "ProbTab" marks a probe table as the producer, so the target is then
			// searched among the map's tables instead of looked up by tag.
			if(this.activeObjectTag == "ProbTab")
			{
				isProbeTable = true;
			}
			SetPriority(hintType);
		}

		#endregion CONSTRUCTORS


		public override bool Init ()
		{
			// Returning false here marks the hint as not applicable at all, unlike the
			// disabled-but-true results below.
			if(GameState.Get().actualLevel >= 7)
			{
				isEnable = false;
				return false;
			}

			MedicineDatabaseEntry medEntry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			medsCounter = GameState.Get().GetCureCount(medicine) + MedicineBadgeHintsController.Get().GetCountFromMedsInProductionWithoutPrerequisutes(medicine);
			if(MedicineBadgeHintsController.Get().CheckPrerequisitesForMedicine(medicine))
			{		
				if(isProbeTable)
				{
					// The cached table is replaced when it is no longer ready to seed, so the hint
					// can move to another free table.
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
				}
				else
				{
					RotatableObject rotatable = GetHintRotatable();
					// Machines that are not in the working state, or that are not found, disable
					// the hint.
					if(rotatable!=null && rotatable.state == RotatableObject.State.working) 
					{	
						MedicineProductionMachine m = rotatable as MedicineProductionMachine;
						if(m!=null)
						{
							isEnable = m.HasFreeSlotsForProduction();
						}
						else
						{
							// A working rotatable that is not a production machine is enabled
							// without a slot check.
							isEnable = true;
						}
					}
					else 
					{
						isEnable = false;
					}
				}
			}
			else
			{
				isEnable = false;
			}
			
			return true;
		}
		

		
		public override RotatableObject GetHintRotatable()
		{
			if(isProbeTable)
			{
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

		
		public static bool operator == (DoctorMedicineHint a, DoctorMedicineHint b)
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
			
			// Hints match by type and medicine only. roomTag and medsCounter are ignored.
			if (a.hintType == b.hintType && a.medicine==b.medicine)
			{
				return true;
			}
			return false;
		}
		
		
		public static bool operator != (DoctorMedicineHint a, DoctorMedicineHint b)
		{
			return !(a == b);
		}
	}
}
