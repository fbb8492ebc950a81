using System.Collections.Generic;
using System.Linq;
using UniRx;

/// <summary>
/// The player's hospital: level, coins, diamonds and the offer fields. The amounts the counters
/// show are published apart from the real ones, so a reward can be added at once and shown when
/// its animation lands.
/// </summary>
public class GameState
{
	private static GameState instance;

	private const int StartCoins = 1000;
	private const int StartDiamonds = 20;

	public int actualLevel = 1;
	public int CoinAmount { get; private set; }
	public int DiamondAmount { get; private set; }
	public readonly ReactiveProperty<int> ShownCoins = new ReactiveProperty<int>();
	public readonly ReactiveProperty<int> ShownDiamonds = new ReactiveProperty<int>();

	public readonly Dictionary<MedicineRef, int> medicineStorage = new Dictionary<MedicineRef, int>();
	public int tankStorageCapacity = 50;
	public int elixirStorageCapacity = 50;

	public int IAPPurchasesCount;
	public bool IAPBoughtLately;
	public bool StarterPackUsed;
	public long timedOfferEndDate;
	public long timedOfferPurchaseDate;

	public static GameState Get()
	{
		return instance;
	}

	/// <summary>
	/// Starts the game state of a new hospital and makes it the current one.
	/// </summary>
	public static GameState CreateNew()
	{
		instance = new GameState();
		instance.CoinAmount = instance.ShownCoins.Value = StartCoins;
		instance.DiamondAmount = instance.ShownDiamonds.Value = StartDiamonds;
		return instance;
	}

	/// <summary>
	/// Adds coins or diamonds (a negative amount takes them) and reports the change. With
	/// updateCounter false only the real amount moves; UpdateCounter moves the shown one later.
	/// </summary>
	public void AddResource(ResourceType type, int amount, UpsightEconomySource source, bool updateCounter)
	{
		switch (type)
		{
		case ResourceType.Coin:
			CoinAmount += amount;
			break;
		case ResourceType.Diamonds:
			DiamondAmount += amount;
			break;
		}
		if (updateCounter)
			UpdateCounter(type, amount);
		UpsightController.instance.ReportCurrencyUsage(type, source, System.Math.Abs(amount), amount < 0 ? UpsightCurrencyAction.Spend : UpsightCurrencyAction.Earn);
	}

	public void AddCoins(int amount, UpsightEconomySource source, bool updateCounter)
	{
		AddResource(ResourceType.Coin, amount, source, updateCounter);
	}

	/// <summary>
	/// Diamonds bought in the store (isIAP) mark the next diamond spend as the first after a
	/// purchase.
	/// </summary>
	public void AddDiamonds(int amount, UpsightEconomySource source, bool updateCounter, bool isIAP)
	{
		AddResource(ResourceType.Diamonds, amount, source, updateCounter);
		if (isIAP)
			IAPController.diamondsJustPurchased = true;
	}

	public void RemoveCoins(int amount, UpsightEconomySource source, bool updateCounter)
	{
		AddResource(ResourceType.Coin, -amount, source, updateCounter);
	}

	/// <summary>
	/// Puts the medicine into storage.
	/// </summary>
	public void AddResource(MedicineRef medicine, int amount, bool updateCounter, UpsightEconomySource source)
	{
		medicineStorage[medicine] = GetCureCount(medicine) + amount;
	}

	public void UpdateCounter(ResourceType type, int amount)
	{
		switch (type)
		{
		case ResourceType.Coin:
			ShownCoins.Value += amount;
			break;
		case ResourceType.Diamonds:
			ShownDiamonds.Value += amount;
			break;
		}
	}

	/// <summary>
	/// How many of the cure storage holds.
	/// </summary>
	public int GetCureCount(MedicineRef medicine)
	{
		int count;
		return medicine != null && medicineStorage.TryGetValue(medicine, out count) ? count : 0;
	}

	public bool CanAddAmountForTankStorage(int amount)
	{
		return StoredAmount(true) + amount <= tankStorageCapacity;
	}

	public bool CanAddAmountForElixirStorage(int amount)
	{
		return StoredAmount(false) + amount <= elixirStorageCapacity;
	}

	private int StoredAmount(bool tank)
	{
		return medicineStorage.Where(m => m.Key.IsMedicineForTankElixir() == tank).Sum(m => m.Value);
	}
}
