using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies gift particles over the UI.
/// </summary>
public class GiftSystem : MonoBehaviour
{
	public Sprite[] particleSprites;

	/// <summary>
	/// Makes a particle that appears after delay seconds, flies for flightTime seconds from
	/// startPoint to the target (or stays where it is without one), then goes and runs onLanded.
	/// Without a sprite it shows the gift type's own.
	/// </summary>
	public void CreateGiftParticleUI(SimpleUI.GiftType giftType, Vector3 startPoint, int amount, float delay, float flightTime, Vector3 startScale, Vector3 endScale, Sprite sprite, Transform target, OnEvent onLanded)
	{
		GameObject particle = new GameObject("GiftParticle " + giftType + " x" + amount, typeof(RectTransform));
		particle.transform.SetParent(transform, false);
		particle.transform.position = startPoint;
		particle.transform.localScale = startScale;
		particle.AddComponent<Image>().sprite = sprite ?? particleSprites[(int)giftType];
		particle.SetActive(false);
		StartCoroutine(Fly(particle, delay, flightTime, endScale, target, onLanded));
	}

	IEnumerator Fly(GameObject particle, float delay, float flightTime, Vector3 endScale, Transform target, OnEvent onLanded)
	{
		yield return new WaitForSeconds(delay);
		particle.SetActive(true);
		yield return new WaitForSeconds(flightTime);
		if (target != null)
			particle.transform.position = target.position;
		particle.transform.localScale = endScale;
		Destroy(particle);
		if (onLanded != null)
			onLanded();
	}
}
