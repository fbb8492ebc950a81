/*
 * Builds a hint that points the player to producing the medicine a doctor room needs. The
 * constructor reads the medicine's database entry to fill in the producer tag, the display name
 * and the doctor room tag. Init uses those tags to find both objects on the map and stores the
 * result in isEnable. GetHintRotatable treats probe tables as a special case. Two hints count as
 * equal when they have the same hint type and medicine.
 */
using UnityEngine;
using Hospital;

namespace Hospital{
	[System.Serializable]
	public class DoctorHint :Hint  {
		/// <summary>
		/// Together with hintType, this is the only field the == operator compares.
		/// </summary>
		public MedicineRef medicine;

		/// <summary>
		/// Tag of the doctor room taken from the database entry. If no entry is found it stays
		/// null, and Init's lookup with it decides whether the hint is shown.
		/// </summary>
		public string roomTag;
		public DoctorHint(MedicineRef medicine)
		{
			this.medicine = medicine;
			hintType = HintType.DoctorNeedElixirProduction;
	        MedicineDatabaseEntry entry = ResourcesHolder.Get().GetMedicineInfos(medicine);
	        // When no entry exists, activeObjectTag, hintName and roomTag keep their defaults, but
	        // the priority is still set below.
	        if (entry != null)
	        {
	            // A null producedIn leaves activeObjectTag unset, so Init's producer lookup uses
	            // whatever activeObjectTag already holds.
	            if (entry.producedIn != null)
	            {
	                activeObjectTag = entry.producedIn.Tag;
	            }
	            hintName = entry.Name;
	            roomTag = entry.doctorRoom.Tag;
	        }
	        SetPriority(hintType);
			
		}
		/// <summary>
		/// Always returns true and reports its result through isEnable. It is true only when the
		/// room is found and working, is a DoctorRoom and allows the hint, and the producer is
		/// found and working. A producer that is a MedicineProductionMachine must also have a free
		/// slot; any other producer type only needs to be working.
		/// </summary>
		public override bool Init()
		{
			RotatableObject rotatable = HospitalAreasMapController.Map.FindRotatableObject(roomTag);
			if(rotatable != null && rotatable.state == RotatableObject.State.working)
			{
				if(rotatable is DoctorRoom)
				{
					isEnable = ((DoctorRoom)rotatable).CanShowHint();
		            if (isEnable)
		            {
		                RotatableObject producerRotatable = HospitalAreasMapController.Map.FindRotatableObject(activeObjectTag);
		                if (producerRotatable != null && producerRotatable.state == RotatableObject.State.working)
		                {
		                    if (producerRotatable is MedicineProductionMachine)
		                    {
		                        isEnable = ((MedicineProductionMachine)producerRotatable).HasFreeSlotsForProduction();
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
				}
				else
				{
					isEnable = false;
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
	        // For probe-table medicines this returns the first table where ReadyToSeed is true. If
	        // no table is ready it returns null and does not fall back to the base lookup.
	        if (activeObjectTag == "ProbTab")
	        {
	            System.Collections.Generic.List<ProbeTable> tables = HospitalAreasMapController.Map.allProbeTableOnMap;
	            if (tables != null && tables.Count > 0)
	            {
	                for (int i = 0; i < tables.Count; i++)
	                {
	                    if (tables[i].ReadyToSeed())
	                    {
	                        return tables[i];
	                    }   
	                }
	            }
                return null;
	        }
	        return base.GetHintRotatable();
	    }

		/// <summary>
		/// ReferenceEquals makes two nulls or the same instance equal. The casts to object keep the
		/// null checks from calling this operator again. Producer and room tags are not compared.
		/// </summary>
		public static bool operator ==( DoctorHint a, DoctorHint b )
		{
			if(object.ReferenceEquals(a, b)) 
			{
		        return true;
		    }
			if((object) a == null || (object) b ==null)
			{
				return false;
			}
			if(a.hintType == b.hintType && a.medicine == b.medicine) 
		    {
		        return true;
		    }
		    return false;
		}
		
		/// <summary>
		/// Is not equal.
		/// </summary>
		public static bool operator !=(DoctorHint a, DoctorHint b)
		{
			return !(a == b);
		}
	}
}
