using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A patient: the cures it needs and what curing it pays.
/// </summary>
public class HospitalCharacterInfo : MonoBehaviour
{
	public List<MedicineRef> RequiredCures = new List<MedicineRef>();
	public int EXPForCure;
	public int CoinsForCure;

	/// <summary>
	/// True when storage holds every cure the patient needs. absolutelyWrong tells that the
	/// patient needs no cure at all, so there is nothing to check.
	/// </summary>
	public bool CheckCurePosible(out bool absolutelyWrong)
	{
		absolutelyWrong = RequiredCures.Count == 0;
		return !absolutelyWrong && RequiredCures.GroupBy(c => c).All(c => GameState.Get().GetCureCount(c.Key) >= c.Count());
	}
}
