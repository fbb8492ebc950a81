/*
 * Checks the sample presenter and the currency counters in the built scene. Button presses reach
 * the maternity state and its view, a second presenter or a missing one only logs a warning, and
 * the counters follow the shown amounts rather than the stored balances.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class PresenterTests : SceneTest
{
	[Fact]
	public void SamplePresenterKeepsTheTextsInStepWithTheBalances()
	{
		SampleView view = SampleView.Instance;
		MaternityGameState state = MaternityGameState.Get();
		Assert.Equal(state.Coins.Value.ToString(), view.CoinsText.text);
		int coins = state.Coins.Value, diamonds = state.Diamonds.Value;

		// Two CoinsPlus and one CoinsMinus make a net gain of one coin; one DiamondsPlus and two
		// DiamondsMinus make a net loss of one diamond.
		foreach (string button in new[] { "CoinsPlus", "CoinsPlus", "CoinsMinus", "DiamondsPlus", "DiamondsMinus", "DiamondsMinus" })
			Press(GameObject.Find(button));

		Assert.Equal((coins + 1).ToString(), view.CoinsText.text);
		Assert.Equal((diamonds - 1).ToString(), view.DiamondsText.text);
		Assert.Equal(coins + 1, state.Coins.Value);
	}

	[Fact]
	public void ASecondPresenterOnlyWarnsAndInstanceWarnsWhileThereIsNone()
	{
		var output = new StringWriter();
		TextWriter console = System.Console.Out;
		// Console output is captured so the logged warnings can be searched, and the finally block
		// restores it even when an assert fails.
		System.Console.SetOut(output);
		try
		{
			SamplePresenter first = SamplePresenter.Instance;
			SamplePresenter second = new GameObject("Second").AddComponent<SamplePresenter>();
			Assert.Same(first, SamplePresenter.Instance);
			Assert.True(second != null);
			Assert.Contains("Multiple instances of SamplePresenter", output.ToString());

			// After Host.Reset no presenter exists, so Instance gives null and logs that there is
			// none.
			Host.Reset();
			Assert.True(SamplePresenter.Instance == null);
			Assert.Contains("No instance of SamplePresenter", output.ToString());
		}
		finally
		{
			System.Console.SetOut(console);
		}
	}

	[Fact]
	public void CurrencyCountersShowTheShownAmounts()
	{
		TextMeshProUGUI coins = Find<TextMeshProUGUI>("CoinCounter");
		TextMeshProUGUI diamonds = Find<TextMeshProUGUI>("DiamondCounter");
		Assert.Equal("1000", coins.text);
		Assert.Equal("20", diamonds.text);

		// Adding 50 coins with true moves the counter to 1050; adding 5 diamonds with false leaves
		// it at 20 until UpdateCounter applies the 5.
		GameState.Get().AddResource(ResourceType.Coin, 50, UpsightEconomySource.UpsightBillboardReward, true);
		GameState.Get().AddResource(ResourceType.Diamonds, 5, UpsightEconomySource.UpsightBillboardReward, false);
		Assert.Equal("1050", coins.text);
		Assert.Equal("20", diamonds.text);
		GameState.Get().UpdateCounter(ResourceType.Diamonds, 5);
		Assert.Equal("25", diamonds.text);
	}
}
