/// <summary>
/// 任务状态枚举
/// </summary>
public enum TaskEnum
{
    Wait,
    Run,
    Pause,
    Stop,
    Success,
    Failed
}
