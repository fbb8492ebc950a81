using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI
{
	/// <summary>
	/// Something waiting on the map for the player to pick up; its icon shows what.
	/// </summary>
	public class Collectable : MonoBehaviour
	{
		public Image icon;
	}
}
