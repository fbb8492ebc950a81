using System.Collections.Generic;

namespace Hospital
{
	/// <summary>
	/// A medicine: where it is made, the doctor whose patients it cures and what making one takes
	/// from storage.
	/// </summary>
	[System.Serializable]
	public class MedicineDatabaseEntry
	{
		public MedicineRef medicine;
		public string Name;
		public ShopRoomInfo producedIn;
		public ShopRoomInfo doctorRoom;
		public Dictionary<MedicineRef, int> prerequisites = new Dictionary<MedicineRef, int>();
	}
}
