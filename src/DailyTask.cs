/// <summary>
/// A daily-quest task with a type and a goal fixed at construction; it is completed once the public
/// progress counter reaches the goal, e.g. 3 of 3.
/// </summary>
public class DailyTask
{
	public enum DailyTaskType
	{
		DiscardPatients
	}

	public DailyTaskType taskType;
	public int taskProgressCounter;
	private int taskProgressGoal;

	public DailyTask(DailyTaskType taskType, int taskProgressGoal)
	{
		this.taskType = taskType;
		this.taskProgressGoal = taskProgressGoal;
	}

	public int TaskProgressGoal
	{
		get { return taskProgressGoal; }
	}

	public bool IsCompleted()
	{
		return taskProgressCounter >= taskProgressGoal;
	}
}
