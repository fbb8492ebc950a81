using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The shop's in-app purchases: package amounts, store prices and buying through the store.
/// </summary>
public class IAPController : MonoBehaviour, IStoreListener
{
	public static IAPController instance;

	/// <summary>
	/// Set when diamonds are bought; the next diamond spend reports it and clears it.
	/// </summary>
	public static bool diamondsJustPurchased = false;

	public AddCurrencyPopUp addCurrencyPopUp;
	public int[] baseCoinAmounts = { 1000, 2750, 6000, 13000, 30000, 65000 };

	private int[] coinPackageAmounts;
	private IStoreController store;

	void Awake()
	{
		instance = this;
		coinPackageAmounts = (int[])baseCoinAmounts.Clone();
		UnityPurchasing.Initialize(this, IAPProductCatalog.Products);
	}

	public void OnInitialized(IStoreController controller)
	{
		store = controller;
	}

	/// <summary>
	/// Hands the store's localized prices to the shop; products the store lacks are left out.
	/// </summary>
	public void GetPrices()
	{
		addCurrencyPopUp.UpdatePrices(Prices(IAPProductCatalog.CoinProductIds), Prices(IAPProductCatalog.DiamondProductIds));
	}

	private string[] Prices(string[] productIds)
	{
		return productIds.Select(id => store.products.WithID(id)).Where(p => p != null).Select(p => p.metadata.localizedPriceString).ToArray();
	}

	/// <summary>
	/// The base amounts times Upsight's coin multiplier.
	/// </summary>
	public void UpdateCoinAmounts()
	{
		float multiplier = UpsightController.instance.GetCoinIAPMultiplier();
		coinPackageAmounts = baseCoinAmounts.Select(a => (int)(a * multiplier)).ToArray();
	}

	public int[] GetCoinPackageAmounts()
	{
		return coinPackageAmounts;
	}

	public int[] GetDiamondPackageAmounts()
	{
		return UpsightController.instance.GetDiamondIAPAmounts();
	}

	public void BuyCoinPackage(int index)
	{
		store.InitiatePurchase(IAPProductCatalog.CoinProductIds[index]);
	}

	public void BuyDiamondPackage(int index)
	{
		store.InitiatePurchase(IAPProductCatalog.DiamondProductIds[index]);
	}

	/// <summary>
	/// A paid purchase: the package arrives, then the purchase is counted and reported.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		GameState state = GameState.Get();
		string id = e.purchasedProduct.definition.id;
		int coinIndex = Array.IndexOf(IAPProductCatalog.CoinProductIds, id);
		if (coinIndex >= 0)
			state.AddCoins(coinPackageAmounts[coinIndex], UpsightEconomySource.IAP, true);
		else
			state.AddDiamonds(GetDiamondPackageAmounts()[Array.IndexOf(IAPProductCatalog.DiamondProductIds, id)], UpsightEconomySource.IAP, true, true);
		state.IAPPurchasesCount++;
		state.IAPBoughtLately = true;
		UpsightController.instance.ReportIAP(e.purchasedProduct, coinIndex >= 0 ? UpsightCurrencyType.Soft : UpsightCurrencyType.Hard);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
