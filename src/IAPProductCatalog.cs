/*
 * IAPController registers Products with Unity Purchasing and maps a bought product's id back to
 * its package by the id's index in CoinProductIds or DiamondProductIds, so that index also picks
 * the amount granted.
 */
using UnityEngine.Purchasing;

/// <summary>
/// The store's products for the shop's six coin and six diamond packages, cheapest first.
/// </summary>
public static class IAPProductCatalog
{
	/// <summary>
	/// Each index must match the same package in baseCoinAmounts.
	/// </summary>
	public static readonly string[] CoinProductIds = { "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "coins_6" };
	public static readonly string[] DiamondProductIds = { "diamonds_1", "diamonds_2", "diamonds_3", "diamonds_4", "diamonds_5", "diamonds_6" };

	public static readonly Product[] Products =
	{
		new Product("coins_1", "$0.99"), new Product("coins_2", "$2.99"), new Product("coins_3", "$4.99"),
		new Product("coins_4", "$9.99"), new Product("coins_5", "$19.99"), new Product("coins_6", "$49.99"),
		new Product("diamonds_1", "$0.99"), new Product("diamonds_2", "$2.99"), new Product("diamonds_3", "$4.99"),
		new Product("diamonds_4", "$9.99"), new Product("diamonds_5", "$19.99"), new Product("diamonds_6", "$49.99"),
	};
}
