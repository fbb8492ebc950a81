namespace Hospital
{
	/// <summary>
	/// A doctor's room, curing the patients in its queue.
	/// </summary>
	public class DoctorRoom : RotatableObject
	{
		public int queueCapacity = 3;
		public int patientsInQueue;

		/// <summary>
		/// A hint may send more patients here while the queue has room.
		/// </summary>
		public bool CanShowHint()
		{
			return patientsInQueue < queueCapacity;
		}
	}
}
