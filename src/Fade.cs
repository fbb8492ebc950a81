using System.Linq;
using SimpleUI;
using UnityEngine;

/// <summary>
/// The dark fade behind pop-ups. It sits among the pop-ups, right beneath the topmost open one.
/// </summary>
public class Fade : MonoBehaviour
{
	private static Fade instance;

	public GameObject fadeImage;

	void Awake()
	{
		instance = this;
	}

	public static void FadeIn()
	{
		instance.fadeImage.SetActive(true);
		UpdateFadePosition();
	}

	/// <summary>
	/// While another pop-up stays open, the fade moves beneath it instead of going.
	/// </summary>
	public static void FadeOut()
	{
		if (TopOpenPopUp() != null)
			UpdateFadePosition();
		else
			instance.fadeImage.SetActive(false);
	}

	public static void UpdateFadePosition()
	{
		Transform fade = instance.fadeImage.transform;
		Transform top = TopOpenPopUp();
		if (top == null)
			return;
		fade.SetAsLastSibling();
		fade.SetSiblingIndex(top.GetSiblingIndex());
	}

	private static Transform TopOpenPopUp()
	{
		Transform fade = instance.fadeImage.transform;
		return fade.parent.Cast<Transform>().LastOrDefault(t => t != fade && t.gameObject.activeSelf && t.GetComponent<UIElement>() != null);
	}
}
