using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// Counts what the hospital's patients need and what is being made, for the medicine badges
	/// and the hints.
	/// </summary>
	public class MedicineBadgeHintsController : MonoBehaviour
	{
		private static MedicineBadgeHintsController instance;

		public List<HospitalCharacterInfo> patients = new List<HospitalCharacterInfo>();

		public static MedicineBadgeHintsController Get()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// How many of the medicine the patients need beyond what storage holds.
		/// </summary>
		public int GetMedicineNeededToHealCount(MedicineRef medicine)
		{
			int needed = patients.Sum(p => p.RequiredCures.Count(c => c == medicine));
			return Mathf.Max(0, needed - GameState.Get().GetCureCount(medicine));
		}

		/// <summary>
		/// How many of the medicine itself are being made on the map, in machines and on tables.
		/// </summary>
		public int GetCountFromMedsInProductionWithoutPrerequisutes(MedicineRef medicine)
		{
			HospitalAreasMapController map = HospitalAreasMapController.Map;
			return map.placedObjects.OfType<MedicineProductionMachine>().Sum(m => m.production.Count(p => p == medicine))
				+ map.allProbeTableOnMap.Count(t => t.producedElixir == medicine);
		}

		/// <summary>
		/// True when every prerequisite is in storage or being made, enough for one.
		/// </summary>
		public bool CheckPrerequisitesForMedicine(MedicineRef medicine)
		{
			return Prerequisites(medicine).All(p => GameState.Get().GetCureCount(p.Key) + GetCountFromMedsInProductionWithoutPrerequisutes(p.Key) >= p.Value);
		}

		/// <summary>
		/// True when storage holds every prerequisite, enough for one.
		/// </summary>
		public bool CheckMedicineHasPrerequisitesInStorage(MedicineRef medicine)
		{
			return Prerequisites(medicine).All(p => GameState.Get().GetCureCount(p.Key) >= p.Value);
		}

		public void Reset()
		{
			patients.Clear();
		}

		private static Dictionary<MedicineRef, int> Prerequisites(MedicineRef medicine)
		{
			MedicineDatabaseEntry entry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			return entry != null ? entry.prerequisites : new Dictionary<MedicineRef, int>();
		}
	}
}
