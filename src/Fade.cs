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

	public static void FadeOut()
	{
		instance.fadeImage.SetActive(false);
	}

	public static void UpdateFadePosition()
	{
		Transform fade = instance.fadeImage.transform;
		Transform top = fade.parent.Cast<Transform>().LastOrDefault(t => t != fade && t.gameObject.activeSelf && t.GetComponent<UIElement>() != null);
		if (top == null)
			return;
		fade.SetAsLastSibling();
		fade.SetSiblingIndex(top.GetSiblingIndex());
	}
}
