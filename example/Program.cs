using UnityEngine;

/// <summary>
/// Sets up the Upsight dashboard's campaigns and values, builds the scene and runs three minutes of
/// frames at 30 per second, then prints the events the game recorded.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Upsight.AddCampaign(UpsightStrings.TimedOffer);
		Upsight.AddCampaign(UpsightStrings.MilestoneIAPShopOpen);
		Upsight.SetManagedValue("timed_offer_active", true);
		Upsight.SetManagedValue("timed_offer_duration", 24);
		Upsight.SetManagedValue("timed_offer_end_date", ServerTime.UnixTime(System.DateTime.UtcNow.AddDays(3)));

		Scene.Build();
		for (int frame = 0; frame < 3 * 60 * 30; frame++)
		{
			Host.RunFrame();
			if (frame % (15 * 30) == 0)
			{
				Debug.Log("t=" + (int)Time.time + "s timed offer button: " + UIController.get.timedOfferButton.activeSelf + ", timer: " + UIController.get.timedOfferTimerText.text);
				Hospital.Hint hint = Hospital.HintsController.Get().currentHint;
				Debug.Log("t=" + (int)Time.time + "s hint button: " + (hint == null ? "hidden" : hint.hintType + " " + hint.hintName));
			}
		}

		System.Console.WriteLine();
		System.Console.WriteLine("Recorded milestones: " + string.Join(", ", Upsight.RecordedMilestones));
		System.Console.WriteLine("Recorded events:");
		foreach (var recorded in Upsight.RecordedEvents)
			System.Console.WriteLine("  " + recorded.Key + (recorded.Value == null ? "" : " " + string.Join(", ", recorded.Value)));
		System.Console.WriteLine("User attributes: " + string.Join(", ", Upsight.UserAttributes));
	}
}
