using Hospital;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One thing for sale in the drawer.
/// </summary>
public class DrawerItem : MonoBehaviour
{
	public class Info
	{
		public ShopRoomInfo infos;
	}

	public Image image;
	public Info info = new Info();

	public Info GetInfo
	{
		get { return info; }
	}
}
