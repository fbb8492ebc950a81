using UnityEngine;

namespace IsoEngine
{
	/// <summary>
	/// The isometric engine over the scene.
	/// </summary>
	public class EngineController : MonoBehaviour
	{
		public CameraController MainCamera;
	}
}
