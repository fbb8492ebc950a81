using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A patient: the cures it needs and what curing it pays.
/// </summary>
public class HospitalCharacterInfo : MonoBehaviour
{
	public List<MedicineRef> RequiredCures = new List<MedicineRef>();
	public int EXPForCure;
	public int CoinsForCure;
}
