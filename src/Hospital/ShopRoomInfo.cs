namespace Hospital
{
	/// <summary>
	/// What the drawer sells: a room or a machine, its price and the level that unlocks it.
	/// </summary>
	[System.Serializable]
	public class ShopRoomInfo
	{
		public string Tag;
		public string ShopTitle;
		public int unlockLVL;
		public int cost;
		public int costInDiamonds;
		public HospitalAreaInDrawer DrawerArea;
	}
}
