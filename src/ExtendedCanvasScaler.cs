using UnityEngine;

/// <summary>
/// Tells the device's kind from the screen's aspect ratio: tablets are below 1.7 (4:3 is 1.33),
/// phones from 1.7 (16:9 is 1.78), and the iPhone X's 2.17 from 2.1 on.
/// </summary>
public static class ExtendedCanvasScaler
{
	private static float AspectRatio()
	{
		return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
	}

	public static bool isPhone()
	{
		return AspectRatio() >= 1.7f && !IsIphoneX();
	}

	public static bool IsIphoneX()
	{
		return AspectRatio() >= 2.1f;
	}
}
