using Newtonsoft.Json;

/// <summary>
/// 每一个任务的结构信息
/// </summary>
[JsonObject]
public class TaskData
{
    /// <summary>
    /// 任务ID
    /// </summary>
    [JsonProperty]
    public int ID { get; private set; }
    /// <summary>
    /// 任务状态枚举
    /// </summary>
    [JsonProperty]
    public TaskEnum PresentState { get; private set; }
    /// <summary>
    /// 任务失败后接下来要执行的任务ID？
    /// </summary>
    [JsonProperty]
    public int NextTaskID_OnFailed { get; private set; }
    /// <summary>
    /// 任务成功后接下来要执行的任务ID？
    /// </summary>
    [JsonProperty]
    public int NextTaskID_OnSucceed { get; private set; }
    /// <summary>
    /// 并行的任务ID？
    /// </summary>
    [JsonProperty]
    public int[] ParallelTaskID { get; private set; }
    /// <summary>
    /// 是否首个执行的任务
    /// </summary>
    [JsonProperty]
    public bool IsFirstTask { get; private set; }
    /// <summary>
    /// 是否计算执行任务的花费时间
    /// </summary>
    [JsonProperty]
    public bool IsCalculateCostTime { get; private set; }
    /// <summary>
    /// 是否任务执行失败后自动执行下一个任务？
    /// </summary>
    [JsonProperty]
    public bool IsAutoRunNextTask_OnFailed { get; private set; }
    /// <summary>
    /// 是否任务执行成功后自动执行下一个任务？
    /// </summary>
    [JsonProperty]
    public bool IsAutoRunNextTask_OnSucceed { get; private set; }
    /// <summary>
    /// 任务执行失败的原因
    /// </summary>
    [JsonProperty]
    public string ErrorReason { get; private set; }
    /// <summary>
    /// 任务执行成功的原因
    /// </summary>
    [JsonProperty]
    public string RightReason { get; private set; }
    /// <summary>
    /// 任务分数
    /// </summary>
    [JsonProperty]
    public int Score { get; private set; }
    /// <summary>
    /// 任务描述？
    /// </summary>
    [JsonProperty]
    public string Comments { get; private set; }
}
