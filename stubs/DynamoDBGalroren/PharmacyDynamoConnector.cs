// Stand-in for the game's backend (DynamoDBGalroren): other players' advertised pharmacy orders,
// kept in memory. AdvertisedOrders, which the host or a test fills, is this stand-in's only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DynamoDBGalroren
{
	public class PharmacyDynamoConnector
	{
		public static readonly PharmacyDynamoConnector Instance = new PharmacyDynamoConnector();

		public readonly List<Pharmacy.PharmacyOrderAdvertised> AdvertisedOrders = new List<Pharmacy.PharmacyOrderAdvertised>();

		/// <summary>Answers with copies of the first count orders, as a server would.</summary>
		public void GetAdvertisedOrders(int count, Action<List<Pharmacy.PharmacyOrderAdvertised>> onSuccess, Action<Exception> onFailure)
		{
			onSuccess(AdvertisedOrders.Take(count).Select(o => new Pharmacy.PharmacyOrderAdvertised
			{
				ID = o.ID, UserID = o.UserID, medicine = o.medicine, amount = o.amount, pricePerUnit = o.pricePerUnit, bought = o.bought
			}).ToList());
		}

		/// <summary>Marks the order bought, unless it is gone or already sold.</summary>
		public void BuyAdvertisedOrder(Pharmacy.PharmacyOrderAdvertised order, Action onSuccess, Action<Exception> onFailure)
		{
			Pharmacy.PharmacyOrderAdvertised stored = AdvertisedOrders.Find(o => o.ID == order.ID);
			if (stored == null || stored.bought)
			{
				onFailure(new InvalidOperationException("The order is no longer for sale"));
				return;
			}
			stored.bought = true;
			onSuccess();
		}
	}
}
