using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// The hospital's map and the objects placed on it. VisitingMode is set while another player's
	/// hospital is shown.
	/// </summary>
	public class HospitalAreasMapController : MonoBehaviour
	{
		public static HospitalAreasMapController Map;

		public bool VisitingMode;
		public List<RotatableObject> placedObjects = new List<RotatableObject>();
		public DrawerDatabase drawerDatabase = new DrawerDatabase();

		public List<ProbeTable> allProbeTableOnMap
		{
			get { return placedObjects.OfType<ProbeTable>().ToList(); }
		}

		void Awake()
		{
			Map = this;
		}

		/// <summary>
		/// The first placed object with the tag, or with onlyWorking the first one working.
		/// </summary>
		public RotatableObject FindRotatableObject(string tag, bool onlyWorking = false)
		{
			return placedObjects.FirstOrDefault(o => o.Tag == tag && (!onlyWorking || o.state == RotatableObject.State.working));
		}

		public bool FindRotatableObjectExist(string tag)
		{
			return FindRotatableObject(tag) != null;
		}
	}
}
