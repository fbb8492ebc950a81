/*
 * Carries one message string with an event, for handlers taking EventArgs.
 */
using System;

public class BaseNotificationEventArgs : EventArgs
{
	public string message;

	public BaseNotificationEventArgs(string message)
	{
		this.message = message;
	}
}
