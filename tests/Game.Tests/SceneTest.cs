using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and service, builds the example's scene and runs its
/// first frame, so the game's start has run.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		Upsight.Reset();
		FB.Profile = null;
		UpsightController.currentIAPFunnel = CurrentIAPFunnel.VGP;
		IAPController.diamondsJustPurchased = false;
		CampaignConfig.hintSystemEnabled = true;
		Scene.Build();
		Host.RunFrame();
	}

	protected static UpsightController Controller { get { return UpsightController.instance; } }

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 30); i++) Host.RunFrame();
	}

	protected static List<Dictionary<string, object>> Events(string name)
	{
		return Upsight.RecordedEvents.Where(e => e.Key == name).Select(e => e.Value).ToList();
	}

	protected static List<string> EventNames()
	{
		return Upsight.RecordedEvents.Select(e => e.Key).ToList();
	}

	protected static void Press(GameObject button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
