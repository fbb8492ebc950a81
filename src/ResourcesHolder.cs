using Hospital;
using UnityEngine;

/// <summary>
/// The game's data and art, for the whole scene.
/// </summary>
public class ResourcesHolder : MonoBehaviour
{
	private static ResourcesHolder instance;

	public static ResourcesHolder Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The medicine's entry, or null for a medicine the game does not know.
	/// </summary>
	public MedicineDatabaseEntry GetMedicineInfos(MedicineRef medicine)
	{
		return HospitalData.Medicines.Find(m => m.medicine == medicine);
	}
}
