using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// An object placed on the map: a room, a machine or a table, found by its tag.
	/// </summary>
	public class RotatableObject : MonoBehaviour
	{
		public enum State
		{
			building,
			working
		}

		public string Tag;
		public State state = State.working;
	}
}
