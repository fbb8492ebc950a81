using System.Linq;

/// <summary>
/// One day's quest: its tasks.
/// </summary>
public class DailyQuest
{
	public DailyTask[] taskCollection;

	public DailyQuest(params DailyTask[] tasks)
	{
		taskCollection = tasks;
	}

	public int GetCompletedTasksCount()
	{
		return taskCollection.Count(t => t.IsCompleted());
	}
}
