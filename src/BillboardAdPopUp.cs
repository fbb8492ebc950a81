using SimpleUI;
using UnityEngine;

/// <summary>
/// Offers a rewarded video: what the reward is before the ad, or that no video is there.
/// </summary>
public class BillboardAdPopUp : UIElement
{
	public GameObject beforeAdContent;
	public GameObject noVideoContent;

	/// <summary>
	/// With onTop the pop-up is drawn over the other pop-ups.
	/// </summary>
	public void Open(bool isFadeIn, bool preservesHovers, bool onTop)
	{
		base.Open(isFadeIn, preservesHovers);
		if (onTop)
			transform.SetAsLastSibling();
		Fade.UpdateFadePosition();
	}

	public void ShowBeforeAdContentCoin()
	{
		beforeAdContent.SetActive(true);
		noVideoContent.SetActive(false);
	}

	public void ShowNoVideoContentCoin()
	{
		beforeAdContent.SetActive(false);
		noVideoContent.SetActive(true);
	}
}
