using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The drawer the player buys rooms and machines from, with its tabs and a scrolled row of items.
/// </summary>
public class UIDrawerController : MonoBehaviour
{
	public class DrawerRotationItem
	{
		public DrawerItem drawerItem;
	}

	public ScrollRect scrollRect;
	public int currentTab;
	public List<DrawerRotationItem> AllDrawerItems = new List<DrawerRotationItem>();

	/// <summary>
	/// Opens the drawer on the tab, or closes it when it is open.
	/// </summary>
	public void ToggleVisible(int tab)
	{
		currentTab = tab;
		gameObject.SetActive(!gameObject.activeSelf);
	}

	/// <summary>
	/// Scrolls the row so the item is in the middle.
	/// </summary>
	public void CenterToItem(RectTransform item, bool animate)
	{
		int index = AllDrawerItems.FindIndex(d => d.drawerItem.transform == item);
		scrollRect.normalizedPosition = new Vector2(AllDrawerItems.Count > 1 ? (float)index / (AllDrawerItems.Count - 1) : 0f, 0f);
	}
}
