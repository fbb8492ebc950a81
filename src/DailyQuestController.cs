using UnityEngine;

public class DailyQuestController : MonoBehaviour
{
	public DailyQuest currentDailyQuest;

	/// <summary>
	/// Seconds since the current quest day began.
	/// </summary>
	public float currentDayTime;

	void Update()
	{
		currentDayTime += Time.deltaTime;
	}
}
