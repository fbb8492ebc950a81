// Stand-in for the game's backend (DynamoDBGalroren): other players' advertised pharmacy orders.
namespace DynamoDBGalroren
{
	public class PharmacyDynamoConnector
	{
	}
}
