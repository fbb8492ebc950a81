/*
 * Static catalogue of the shop's rooms and the game's medicines. DrawerDatabase copies ShopRooms
 * when it is built, ResourcesHolder finds a medicine entry by MedicineRef equality and picks its
 * sprite by the entry's position in Medicines, and MedicineBadgeHintsController reads each entry's
 * prerequisites to decide whether a medicine can be made.
 */
using System.Collections.Generic;

namespace Hospital
{
	/// <summary>
	/// The game's rooms, machines and medicines.
	/// </summary>
	public static class HospitalData
	{
		public static readonly ShopRoomInfo BlueDoc = new ShopRoomInfo { Tag = "BlueDoc", ShopTitle = "ROOMS/BLUE_DOC", unlockLVL = 1, cost = 100, DrawerArea = HospitalAreaInDrawer.Clinic };
		public static readonly ShopRoomInfo YellowDoc = new ShopRoomInfo { Tag = "YellowDoc", ShopTitle = "ROOMS/YELLOW_DOC", unlockLVL = 2, cost = 400, DrawerArea = HospitalAreaInDrawer.Clinic };
		public static readonly ShopRoomInfo GreenDoc = new ShopRoomInfo { Tag = "GreenDoc", ShopTitle = "ROOMS/GREEN_DOC", unlockLVL = 4, cost = 900, DrawerArea = HospitalAreaInDrawer.Clinic };
		/// <summary>
		/// Its tag is "ProbTab", not the field's name, so FindRotatableObject and
		/// GetObjectInfoWithTag must be given that tag.
		/// </summary>
		public static readonly ShopRoomInfo ProbeTable = new ShopRoomInfo { Tag = "ProbTab", ShopTitle = "ROOMS/PROBE_TABLE", unlockLVL = 1, cost = 50, DrawerArea = HospitalAreaInDrawer.Laboratory };
		public static readonly ShopRoomInfo ElixirLab = new ShopRoomInfo { Tag = "ElixirLab", ShopTitle = "ROOMS/ELIXIR_LAB", unlockLVL = 2, cost = 600, DrawerArea = HospitalAreaInDrawer.Laboratory };
		public static readonly ShopRoomInfo EyeDropsLab = new ShopRoomInfo { Tag = "EyeDropsLab", ShopTitle = "ROOMS/EYE_DROPS_LAB", unlockLVL = 1, cost = 300, DrawerArea = HospitalAreaInDrawer.Laboratory };

		/// <summary>
		/// Static initializers run in textual order, so this list must stay below the six room
		/// fields; placed above them, it would hold nulls.
		/// </summary>
		public static readonly List<ShopRoomInfo> ShopRooms = new List<ShopRoomInfo> { BlueDoc, YellowDoc, GreenDoc, ProbeTable, ElixirLab, EyeDropsLab };

		/// <summary>
		/// References match by type and id together, so BlueElixir and GreenMixture differ although
		/// both use index 0.
		/// </summary>
		public static readonly MedicineRef BlueElixir = new MedicineRef(MedicineType.BaseElixir, 0);
		public static readonly MedicineRef YellowElixir = new MedicineRef(MedicineType.BaseElixir, 1);
		public static readonly MedicineRef GreenMixture = new MedicineRef(MedicineType.Mixture, 0);
		public static readonly MedicineRef EyeDrops = new MedicineRef(MedicineType.Drops, 0);

		/// <summary>
		/// Reordering these entries changes which cureSprites element each medicine gets.
		/// GreenMixture's prerequisite means making one takes 2 BlueElixir, and EyeDrops sets no
		/// doctorRoom, so that field stays null.
		/// </summary>
		public static readonly List<MedicineDatabaseEntry> Medicines = new List<MedicineDatabaseEntry>
		{
			new MedicineDatabaseEntry { medicine = BlueElixir, Name = "MEDICINE/BLUE_ELIXIR", producedIn = ProbeTable, doctorRoom = BlueDoc },
			new MedicineDatabaseEntry { medicine = YellowElixir, Name = "MEDICINE/YELLOW_ELIXIR", producedIn = ProbeTable, doctorRoom = YellowDoc },
			new MedicineDatabaseEntry { medicine = GreenMixture, Name = "MEDICINE/GREEN_MIXTURE", producedIn = ElixirLab, doctorRoom = GreenDoc,
				prerequisites = { { BlueElixir, 2 } } },
			new MedicineDatabaseEntry { medicine = EyeDrops, Name = "MEDICINE/EYE_DROPS", producedIn = EyeDropsLab,
				prerequisites = { { YellowElixir, 1 } } },
		};
	}
}
