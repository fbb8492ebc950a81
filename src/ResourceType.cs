/// <summary>
/// Kinds of game resource, numbered from zero in declared order.
/// </summary>
public enum ResourceType
{
	Coin,
	Diamonds,
	PositiveEnergy,
	Exp
}
