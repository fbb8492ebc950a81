using Hospital;
using UnityEngine;

/// <summary>
/// The game's data and art, for the whole scene.
/// </summary>
public class ResourcesHolder : MonoBehaviour
{
	private static ResourcesHolder instance;

	/// <summary>
	/// The medicines' sprites, in the order of HospitalData.Medicines.
	/// </summary>
	public Sprite[] cureSprites;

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

	public string GetNameForCure(MedicineRef medicine)
	{
		return GetMedicineInfos(medicine).Name;
	}

	public Sprite GetSpriteForCure(MedicineRef medicine)
	{
		return cureSprites[HospitalData.Medicines.FindIndex(m => m.medicine == medicine)];
	}
}
