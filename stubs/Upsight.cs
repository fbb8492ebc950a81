// Stand-in for the Upsight analytics and campaign SDK. Recorded events are kept in memory and
// logged. What the service's dashboard holds (managed values, scopes with a campaign) is set with
// SetManagedValue and AddCampaign, calls of this stand-in only.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	public static readonly List<KeyValuePair<string, Dictionary<string, object>>> RecordedEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
	public static readonly List<string> RecordedMilestones = new List<string>();
	public static readonly List<string> ShownBillboards = new List<string>();
	public static readonly Dictionary<string, object> UserAttributes = new Dictionary<string, object>();
	public static bool Initialized;
	public static bool PushRegistered;

	private static readonly Dictionary<string, object> managedValues = new Dictionary<string, object>();
	private static readonly HashSet<string> campaigns = new HashSet<string>();
	private static readonly HashSet<string> readyContent = new HashSet<string>();

	public static void SetManagedValue(string key, object value) { managedValues[key] = value; }

	public static void AddCampaign(string scope) { campaigns.Add(scope); }

	/// <summary>Forgets every event, value, campaign and attribute.</summary>
	public static void Reset()
	{
		RecordedEvents.Clear();
		RecordedMilestones.Clear();
		ShownBillboards.Clear();
		UserAttributes.Clear();
		managedValues.Clear();
		campaigns.Clear();
		readyContent.Clear();
		Initialized = false;
		PushRegistered = false;
	}

	public static void init() { Initialized = true; }

	public static string getPluginVersion() { return "stand-in"; }

	public static void registerForPushNotifications() { PushRegistered = true; }

	public static void unregisterForPushNotifications() { PushRegistered = false; }

	/// <summary>Content becomes ready when the scope has a campaign.</summary>
	public static void recordMilestoneEvent(string scope, Dictionary<string, object> properties)
	{
		Debug.Log("Upsight milestone: " + scope);
		RecordedMilestones.Add(scope);
		if (campaigns.Contains(scope)) readyContent.Add(scope);
	}

	public static bool isContentReadyForBillboardWithScope(string scope) { return readyContent.Contains(scope); }

	/// <summary>Shows the scope's ready content and uses it up; without content nothing shows.</summary>
	public static void prepareBillboard(string scope)
	{
		if (!readyContent.Remove(scope)) return;
		Debug.Log("Upsight billboard shown: " + scope);
		ShownBillboards.Add(scope);
	}

	public static void destroyBillboard(string scope) { readyContent.Remove(scope); }

	public static void recordCustomEvent(string eventName, Dictionary<string, object> properties)
	{
		Debug.Log("Upsight event: " + eventName + (properties == null ? string.Empty : " " + string.Join(", ", properties)));
		RecordedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, properties));
	}

	public static float getManagedFloat(string key) { return Convert.ToSingle(managedValues.GetValueOrDefault(key, 0f)); }

	public static int getManagedInt(string key) { return Convert.ToInt32(managedValues.GetValueOrDefault(key, 0)); }

	public static bool getManagedBool(string key) { return Convert.ToBoolean(managedValues.GetValueOrDefault(key, false)); }

	public static void setUserAttributeBool(string key, bool value) { UserAttributes[key] = value; }

	public static void setUserAttributeInt(string key, int value) { UserAttributes[key] = value; }

	public static void setUserAttributeString(string key, string value) { UserAttributes[key] = value; }

	public static int getUserAttributeInt(string key) { return Convert.ToInt32(UserAttributes.GetValueOrDefault(key, 0)); }
}

/// <summary>A reward that a billboard grants.</summary>
public class UpsightReward
{
	public string productIdentifier;
	public int quantity;
}

public static class UpsightEventListener
{
	public static int test;
}
