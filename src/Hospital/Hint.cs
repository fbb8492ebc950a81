/*
 * Base class for all hints. It holds the target tag, the display name, the type and a priority
 * that follows from the type. It also provides a cached lookup of the target object on the map by
 * tag, which subclasses may replace for probe tables.
 */
using UnityEngine;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class Hint
	{
		[HideInInspector]
		public string activeObjectTag = string.Empty;
		public string hintName = string.Empty;
		public HintType hintType;

		/// <summary>
		/// The default of 1 remains for any type that SetPriority does not list.
		/// </summary>
		public int priority=1;

		public bool isEnable;
		public bool showed;

		private RotatableObject hintRotObj;

		public Hint ()
		{
			this.showed = false;
		}

		public virtual bool Init ()
		{
			return true;
		}

		public virtual void SetPriority(HintType hintType)
		{
			// Values run from 1 for buildings to 6 for doctor production. Types not listed keep
			// their current priority.
			switch(hintType)
			{
				case HintType.BuildingRotatableObject:
				priority = 1;
				break;
				case HintType.PatientWaitingForHeal:
				priority = 2;
				break;
				case HintType.MedicineWaitingForGet:
				case HintType.CoinWaitingForGet:
				case HintType.ProbeTableWaitingForCollect:
				priority = 3;
				break;
				case HintType.MedicineNeededToHeal:
				priority = 4;
				break;
				case HintType.DoctorQueue:
				priority = 5;
				break;
				case HintType.DoctorNeedElixirProduction:
				priority = 6;
				break;
				default:
				break;
			}
		}

		public virtual RotatableObject GetHintRotatable()
		{
			// An empty tag yields null. Otherwise the first object found is cached and reused, and
			// the search is repeated only while the result is still null.
			if (this.activeObjectTag != string.Empty)
			{
				if (this.hintRotObj == null)
				{
					this.hintRotObj = HospitalAreasMapController.Map.FindRotatableObject (activeObjectTag, false);
				}				
				return this.hintRotObj;
			}
			return null;
		}
        
		public string GetElixirNameForDoctor (string doctorTag)
		{
			// Maps each known doctor tag to a medicine key. Unknown tags return "XXX".
			switch (doctorTag)
			{
			case "BlueDoc":
				return "MEDICINE/BLUE_ELIXIR";
			case "GreenDoc":
				return "MEDICINE/GREEN_MIXTURE";
			case "PinkDoc":
				return "MEDICINE/PINK_MIXTURE";
			case "PurpleDoc":
				return "MEDICINE/PURPLE_MIXTURE";
			case "RedDoc":
				return "MEDICINE/RED_ELIXIR";
			case "SkyDoc":
				return "MEDICINE/SKY_BLUE_MIXTURE";
			case "SunnyDoc":
				return "MEDICINE/SUNNY_YELLOW_MIXTURE";
			case "WhiteDoc":
				return "MEDICINE/WHITE_ELIXIR";
			case "YellowDoc":
				return "MEDICINE/YELLOW_ELIXIR";
			default:						
				return "XXX";
			}
		}
	}
}
