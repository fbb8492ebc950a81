using System.Collections.Generic;

namespace Hospital
{
	/// <summary>
	/// A machine that makes medicines, one per slot.
	/// </summary>
	public class MedicineProductionMachine : RotatableObject
	{
		public int productionSlots = 2;
		public List<MedicineRef> production = new List<MedicineRef>();

		public bool HasFreeSlotsForProduction()
		{
			return state == State.working && production.Count < productionSlots;
		}
	}
}
