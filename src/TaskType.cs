/// <summary>
/// Kind of a task row in XmlData/task/taskData; it also picks the prefix of the task's statistics
/// and progress key: D (daily), M (money), A (achievement).
/// </summary>
public enum TaskType
{
    dailyTask,
    moneyTask,
    achieveTask
}
