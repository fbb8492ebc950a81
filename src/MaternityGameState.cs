using UniRx;

/// <summary>
/// The maternity ward's balances, published as they change.
/// </summary>
public class MaternityGameState
{
	private static readonly MaternityGameState instance = new MaternityGameState();

	public readonly ReactiveProperty<int> Coins = new ReactiveProperty<int>();
	public readonly ReactiveProperty<int> Diamonds = new ReactiveProperty<int>();

	public static MaternityGameState Get()
	{
		return instance;
	}
}
