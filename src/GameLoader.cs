using UnityEngine;

/// <summary>
/// The game's start: creates the game state of a new hospital, then starts what runs once a
/// game is loaded.
/// </summary>
public class GameLoader : MonoBehaviour
{
	public CurrencyCountersPresenter currencyCounters;

	void Start()
	{
		GameState.CreateNew();
		UpsightController.instance.CheckContentAvailability();
		UpsightController.instance.timedOffer.CheckForOffer();
		Hospital.HintsController.Get().StartUpdateHints();
		SamplePresenter.Instance.Initialize();
		currencyCounters.Initialize();
	}
}
