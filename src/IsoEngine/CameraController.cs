using UnityEngine;

namespace IsoEngine
{
	/// <summary>
	/// The map's camera. SmoothMoveToPoint glides it to a point within the given time, keeping
	/// padding units of the map around it.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		public bool BlockUserInput;
		public Vector3 destination;
		public float padding;
		private float moveEnd;

		public void SmoothMoveToPoint(Vector3 point, float time, bool blockInput, bool zoomIn, float padding)
		{
			destination = point;
			this.padding = padding;
			moveEnd = Time.time + time;
		}

		void Update()
		{
			float left = moveEnd - Time.time;
			transform.position = Vector3.Lerp(transform.position, destination, left <= 0f ? 1f : Time.deltaTime / (left + Time.deltaTime));
		}
	}
}
