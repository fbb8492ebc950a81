using UnityEngine;

namespace Hospital
{
	public class VisitingController : MonoBehaviour
	{
		public static VisitingController Instance;

		public bool IsVisiting
		{
			get { return HospitalAreasMapController.Map.VisitingMode; }
		}

		void Awake()
		{
			Instance = this;
		}
	}
}
