using System;

/// <summary>
/// Game-wide notifications that anything can listen to.
/// </summary>
public class NotificationCenter
{
	public static readonly NotificationCenter Instance = new NotificationCenter();

	public Action<PharmacyOffersClickedEventArgs> PharmacyOffersClicked = delegate { };
}
