using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's view of the maternity balances.
/// </summary>
public class SampleView : MonoBehaviour
{
	public static SampleView Instance;

	public Text CoinsText;
	public Text DiamondsText;

	void Awake()
	{
		Instance = this;
	}
}
