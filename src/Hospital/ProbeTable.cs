using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// A table where a base elixir grows from a seed; producedElixir is null while it is empty.
	/// </summary>
	public class ProbeTable : RotatableObject
	{
		public MedicineRef producedElixir;
		public float readyTime;

		public bool ReadyToSeed()
		{
			return state == State.working && producedElixir == null;
		}

		public bool IsReadyToCollect()
		{
			return producedElixir != null && Time.time >= readyTime;
		}
	}
}
