/*
 * Hint that points to the doctor's room that treats a medicine. It is enabled only while that
 * medicine has a cure count above 0 and the room agrees to show the hint.
 */
using UnityEngine;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class DoctorQueueHint : Hint
	{
		public MedicineRef medicine;
		public string roomTag;

		#region CONSTRUCTORS

		public DoctorQueueHint(MedicineRef medicine, string activeObjectTag)
		{
			this.medicine = medicine;
			this.hintType = HintType.DoctorQueue;
			this.activeObjectTag = activeObjectTag;
			MedicineDatabaseEntry medEntry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			if(medEntry!=null)
			{
				this.hintName = medEntry.Name;
				this.roomTag = medEntry.doctorRoom.Tag;
			}
			SetPriority(hintType);
		}

		#endregion CONSTRUCTORS


		public override bool Init()
		{
			// With a null medicine, isEnable keeps its previous value. Init returns true on every
			// path.
			if (medicine != null)
			{
				int demand = GameState.Get().GetCureCount(medicine);
				if(demand > 0)
				{
					RotatableObject doctorObject = GetHintRotatable ();
					// The target found by tag must be a DoctorRoom. Any other rotatable disables
					// the hint.
					if(doctorObject!=null && doctorObject is DoctorRoom)
					{
						if((doctorObject as DoctorRoom).CanShowHint())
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
						isEnable = false;
					}
				}
				else
				{
					isEnable = false;
				}
		    }
			return true;
		}
		

		/// <summary>
		/// Equal when the type and the medicine match. The tag and the room are not compared.
		/// </summary>
		public static bool operator == (DoctorQueueHint a, DoctorQueueHint b)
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
			
			if (a.hintType == b.hintType && a.medicine==b.medicine)
			{
				return true;
			}
			return false;
		}
		
		public static bool operator != (DoctorQueueHint a, DoctorQueueHint b)
		{
			return !(a == b);
		}
	}
}
