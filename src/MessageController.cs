using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows short messages to the player, each by its number.
/// </summary>
public class MessageController : MonoBehaviour
{
	public static MessageController instance;

	public Text messageText;

	void Awake()
	{
		instance = this;
	}

	public void ShowMessage(int messageId)
	{
		messageText.text = "MESSAGES/" + messageId;
		messageText.gameObject.SetActive(true);
	}
}
