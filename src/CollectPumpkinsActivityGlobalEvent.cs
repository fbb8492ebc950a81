/*
 * Runs a global event in which players collect items of one configured type. Init reads that type
 * from the event data, and OnReload reads the chest settings and passes them to the map's chest
 * manager. While the listener is attached, each collect notification of the matching type adds one
 * unit of personal progress. The chest count and the last chest spawn time are added after the
 * base event's fields in the save string and read back from there.
 */
using UnityEngine;
using System.Text;
using System;
using Hospital;

public class CollectPumpkinsActivityGlobalEvent : ActivityGlobalEvent
{	
	public int GlobalEventChestsCount = 0;	
	public long LastGlobalEventChestSpawnTime = 0;
	public bool HasLoaded = false;

	[HideInInspector]
	public static ActivityCollectableType collectableType;
	private int occurenceCount;
	private int awardType;
	private int awardAmount;
	private double timeBetweenChests;

	public CollectPumpkinsActivityGlobalEvent() { }
	
	public override bool Init(GlobalEventData globalEventData)
	{
		// Event-specific setup runs only if the base event initialised.
		bool initialized = base.Init(globalEventData);
		if(initialized)
		{
			int buffor;
			//GET COLLECTABLE TYPE - first Other parameter from data
			if(globalEventData.OtherParameters != null && globalEventData.OtherParameters.Length>0)
			{
				// A first parameter that is not a number fails the whole Init, while a missing
				// parameter list only makes the result false.
				if(Int32.TryParse(globalEventData.OtherParameters[0], out buffor))
				{
					collectableType = (ActivityCollectableType)buffor;
				}
				else
				{
					return false;
				}
			}
			else
			{
				initialized= false;
			}
			
			// Only the Pumpkin type switches activityType, and UpdateProgressChangedCollect counts
			// progress only under that activity type.
			if(collectableType == ActivityCollectableType.Pumpkin)
			{
				activityType = ActivityType.CollectPumpkins;
			}
			GlobalEventChestsCount = 0;
			// -1 is the lowest value SaveToString's range check accepts for this field, so a
			// freshly initialised event can still be saved.
			LastGlobalEventChestSpawnTime = -1;
		}
		
		return initialized;
	}
	
	#region NOTIFICATIONS
	protected override void AddListener ()
	{
		// Removing first keeps repeated AddListener calls from subscribing the handler twice,
		// because removing a handler that was never added does nothing.
		RemoveListener();
		GlobalEventNotificationCenter.Instance.CollectPumpkinsGlobalEvent.Notification += UpdateProgressChangedCollect;
	}
	
	protected override void RemoveListener ()
	{
		GlobalEventNotificationCenter.Instance.CollectPumpkinsGlobalEvent.Notification -= UpdateProgressChangedCollect;
	}
	#endregion NOTIFICTIONS
	
	#region SAVING
	public override void LoadFromString (string saveString)
	{
		base.LoadFromString(saveString);
		
		// Indexes 6 and 7 are the two fields SaveToString appends, so the base part must take
		// exactly the first six semicolon-separated fields.
		string[] fields = saveString.Split(';');
		
		GlobalEventChestsCount = Int32.Parse(fields[6]);		
		LastGlobalEventChestSpawnTime = System.Int64.Parse(fields[7]);
	}
	
	public override string SaveToString ()
	{
		StringBuilder stringToSave = new StringBuilder();
		stringToSave.Append(base.SaveToString());
		stringToSave.Append(";");
		
		// Both values are range-checked before writing. The chest count must be at least 0 and the
		// spawn time at least -1.
		stringToSave.Append(Checkers.CheckedAmount(GlobalEventChestsCount, 0, Int32.MaxValue, "globalEventChestsCount"));
		stringToSave.Append(";");
		stringToSave.Append(Checkers.CheckedAmount(LastGlobalEventChestSpawnTime, -1, Int64.MaxValue, "lastGlobalEventChestSpawnTime"));
		
		return stringToSave.ToString();
	}
	#endregion			

	public override void OnStart()
	{
		base.OnStart();
	}	
		
	public override void OnReload(GlobalEventData globalEventData)
	{
		// Parameters 1 to 4 are the occurrence count, award type, award amount and seconds between
		// chests. Each value that fails to parse falls back to 0.
		if(Int32.TryParse(globalEventData.OtherParameters[1], out occurenceCount))
		{

		}
		else
		{
			occurenceCount = 0;
		}

		if(Int32.TryParse(globalEventData.OtherParameters[2], out awardType))
		{

		}
		else
		{
			awardType = 0;
		}
		
		if(Int32.TryParse(globalEventData.OtherParameters[3], out awardAmount))
		{

		}
		else
		{
			awardAmount = 0;
		}
		
		if(Double.TryParse(globalEventData.OtherParameters[4], out timeBetweenChests))
		{

		}
		else
		{
			timeBetweenChests = 0;
		}
		
		// The double interval is truncated by the cast, so 90.7 becomes 90. The saved spawn time
		// and chest count let the manager resume from loaded state.
		HospitalAreasMapController.Map.globalEventsChestsManager.Initialize(HospitalAreasMapController.Map.VisitingMode, occurenceCount, this, collectableType, (ActivityCollectableItemRewardType)awardType, awardAmount, LastGlobalEventChestSpawnTime, GlobalEventChestsCount, (long)timeBetweenChests);
	}

	
	protected override void UpdateProgressChangedCollect(GlobalEventCollectPumpkinsProgressEventArgs eventArgs)
	{
		// Notifications for other collectable types are ignored. Each matching one adds exactly 1
		// and then pushes the update through the global event controller.
		if(this.activityType == ActivityType.CollectPumpkins && eventArgs.collectableTypeL == collectableType)
		{
			AddPersonalProgress(1);
			ReferenceHolder.Get().globalEventController.GlobalEventAWSUpdate();			
		}
	}
}
