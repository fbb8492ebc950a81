/*
 * Hint that points the player at a building from the shop. It is enabled only when the player can
 * afford the building, and two of these hints count as equal when their type and target tag match.
 */
using UnityEngine;
using Hospital;


namespace Hospital
{
	[System.Serializable]
	public class BuildingHint : Hint
	{
		public ShopRoomInfo building;
		public HospitalAreaInDrawer area;

		/// <summary>
		/// Takes the tag, the title and the drawer area from the shop entry.
		/// </summary>
		public BuildingHint(ShopRoomInfo building)
		{
			this.building = building;
			hintType = HintType.BuildingRotatableObject;
			hintName = building.ShopTitle;
			activeObjectTag = building.Tag;
			area = building.DrawerArea;
			SetPriority (hintType);
		}

		public BuildingHint(string tag)
		{
			activeObjectTag = tag;
			hintType = HintType.BuildingRotatableObject;
			SetPriority (hintType);
		}

		public override bool Init()
		{
			// The coin cost is checked first, and the diamond cost only when the coin cost is 0.
			// If both costs are 0, isEnable keeps its previous value. Returns true in every case.
			if (building.cost > 0)
			{
				if (GameState.Get ().CoinAmount >= building.cost)
				{
					isEnable = true;
				}
				else
				{
					isEnable = false;
				}
			}
			else if (building.costInDiamonds > 0)
			{
				if (GameState.Get ().DiamondAmount >= building.costInDiamonds)
				{
					isEnable = true;
				}
				else
				{
					isEnable = false;
				}
			}
			return true;
		}


		/// <summary>
		/// Equality ignores the building and the name. Two hints for the same tag are equal.
		/// </summary>
		public static bool operator == (BuildingHint a, BuildingHint b)
		{
			if (System.Object.ReferenceEquals (a, b))
			{
				return true;
			}

			//One is null:
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			if (a.hintType == b.hintType && a.activeObjectTag == b.activeObjectTag)
			{
				return true;
			}
			return false;
		}

		public static bool operator != (BuildingHint a, BuildingHint b)
		{
			return !(a == b);
		}
	}
}
