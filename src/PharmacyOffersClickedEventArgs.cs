/// <summary>
/// Arguments of NotificationCenter.PharmacyOffersClicked; the message goes to the base class.
/// </summary>
public class PharmacyOffersClickedEventArgs : BaseNotificationEventArgs
{
	public PharmacyOffersClickedEventArgs(string message) : base(message)
	{
	}
}
