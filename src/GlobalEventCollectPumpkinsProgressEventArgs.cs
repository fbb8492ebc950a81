/*
 * Notification payload that carries the type of one collected item to handlers such as the pumpkin
 * event's progress counter.
 */
using System;

/// <summary>
/// Progress event args.
/// </summary>
public class GlobalEventCollectPumpkinsProgressEventArgs : BaseNotificationEventArgs
{
	public ActivityGlobalEvent.ActivityCollectableType collectableTypeL;

	/// <summary>
	/// The base class always receives null.
	/// </summary>
	public GlobalEventCollectPumpkinsProgressEventArgs(ActivityGlobalEvent.ActivityCollectableType collectableType, string message = null) : base(null)
	{		
		collectableTypeL = collectableType;
	}
}
