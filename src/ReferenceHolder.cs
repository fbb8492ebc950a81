/*
 * Each Awake overwrites the static instance, so Get returns the holder that woke last, or null
 * before any has woken.
 */
using UnityEngine;

/// <summary>
/// Scene-wide references to the game's controllers.
/// </summary>
public class ReferenceHolder : MonoBehaviour
{
	private static ReferenceHolder instance;

	public DailyQuestController dailyQuestController;
	public GiftSystem giftSystem;
	public IsoEngine.EngineController engine;
	public Pharmacy Pharmacy;

	public static ReferenceHolder Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}
}
