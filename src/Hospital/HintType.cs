/*
 * Names the kinds of in-game hint, with Default as the first, zero value.
 */
namespace Hospital
{
	public enum HintType
	{
		Default,
		CoinWaitingForGet,
		DoctorNeedElixirProduction,
		PatientWaitingForHeal,
		MedicineWaitingForGet,
		ProbeTableWaitingForCollect,
		MedicineNeededToHeal,
		DoctorQueue,
		BuildingRotatableObject
	}
}
