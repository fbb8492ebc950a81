using UnityEngine;

namespace Hospital
{
	public class VisitingController : MonoBehaviour
	{
		public static VisitingController Instance;

		public string visitedUserID;
		public bool visitingDummy;

		public bool IsVisiting
		{
			get { return HospitalAreasMapController.Map.VisitingMode; }
		}

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Shows the hospital of the given player, or of a dummy player.
		/// </summary>
		public void Visit(string userID, bool isDummy)
		{
			visitedUserID = userID;
			visitingDummy = isDummy;
			HospitalAreasMapController.Map.VisitingMode = true;
		}
	}
}
