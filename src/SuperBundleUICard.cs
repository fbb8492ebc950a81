using TMPro;
using UnityEngine;

/// <summary>
/// A super bundle's card in the shop.
/// </summary>
public class SuperBundleUICard : MonoBehaviour
{
	public TextMeshProUGUI titleText;
	public TextMeshProUGUI contentText;

	public void Init(SuperBundlePackage package)
	{
		titleText.text = package.title;
		contentText.text = package.coins + " + " + package.diamonds;
	}
}
