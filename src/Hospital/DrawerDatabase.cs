using System.Collections.Generic;

namespace Hospital
{
	/// <summary>
	/// Everything the drawer can sell.
	/// </summary>
	public class DrawerDatabase
	{
		public List<ShopRoomInfo> objects = new List<ShopRoomInfo>(HospitalData.ShopRooms);

		public ShopRoomInfo GetObjectInfoWithTag(string tag)
		{
			return objects.Find(o => o.Tag == tag);
		}
	}
}
