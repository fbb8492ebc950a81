using UnityEngine;

/// <summary>
/// Plays the game's sounds; with no audio here, each sound is logged.
/// </summary>
public class SoundsController : MonoBehaviour
{
	public static SoundsController Instance;

	void Awake()
	{
		Instance = this;
	}

	public void PlayButtonClick()
	{
		Debug.Log("Sound: ButtonClick");
	}

	public void PlayEmmaHint()
	{
		Debug.Log("Sound: EmmaHint");
	}
}
