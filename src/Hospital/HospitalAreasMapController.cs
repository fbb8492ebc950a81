using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// The hospital's map. VisitingMode is set while another player's hospital is shown.
	/// </summary>
	public class HospitalAreasMapController : MonoBehaviour
	{
		public static HospitalAreasMapController Map;

		public bool VisitingMode;

		void Awake()
		{
			Map = this;
		}
	}
}
