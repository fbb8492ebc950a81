using System;
using System.Collections.Generic;
using DynamoDBGalroren;
using UnityEngine;

/// <summary>
/// Other players' advertised orders, fetched a page at a time. After a fetch the page can't be
/// refreshed again until the cooldown passes or is sped up; each change is announced.
/// </summary>
public class Pharmacy : MonoBehaviour
{
	public class PharmacyOrderAdvertised
	{
		public string ID;
		public string UserID;
		public MedicineRef medicine;
		public int amount;
		public int pricePerUnit;
		public bool bought;
	}

	public event Action<bool> OnPageRefreshStateChanged;

	public List<PharmacyOrderAdvertised> offers;
	public int offersPerPage = 12;
	public float pageRefreshCooldown = 3600f;

	private float pageRefreshTime;
	private bool announcedAvailable = true;

	public bool IsPageRefreshAvaiable
	{
		get { return Time.time >= pageRefreshTime; }
	}

	/// <summary>
	/// Seconds until the page can be refreshed.
	/// </summary>
	public float TimeTillPageRefresh
	{
		get { return Mathf.Max(0f, pageRefreshTime - Time.time); }
	}

	void Update()
	{
		AnnounceRefreshState();
	}

	public void RefreshOrders(Action onSuccess, Action onFailure)
	{
		PharmacyDynamoConnector.Instance.GetAdvertisedOrders(offersPerPage, orders =>
		{
			offers = orders;
			pageRefreshTime = Time.time + pageRefreshCooldown;
			AnnounceRefreshState();
			onSuccess();
		}, exception =>
		{
			Debug.Log("Fetching the pharmacy offers failed: " + exception.Message);
			onFailure();
		});
	}

	/// <summary>
	/// Brings the fetched offers' sold state up to date.
	/// </summary>
	public void ActualizeOrders(Action onDone)
	{
		PharmacyDynamoConnector.Instance.GetAdvertisedOrders(int.MaxValue, orders =>
		{
			foreach (PharmacyOrderAdvertised offer in offers)
			{
				PharmacyOrderAdvertised current = orders.Find(o => o.ID == offer.ID);
				if (current != null)
					offer.bought = current.bought;
			}
			onDone();
		}, exception => Debug.Log("Updating the pharmacy offers failed: " + exception.Message));
	}

	public void SpeedUpPageRefresh()
	{
		pageRefreshTime = Time.time;
		AnnounceRefreshState();
	}

	private void AnnounceRefreshState()
	{
		if (announcedAvailable == IsPageRefreshAvaiable)
			return;
		announcedAvailable = IsPageRefreshAvaiable;
		if (OnPageRefreshStateChanged != null)
			OnPageRefreshStateChanged(announcedAvailable);
	}
}
