/*
 * Links one task's loaded data, its logic component and its current state.
 */
namespace PELDENOR
{
    /// <summary>
    /// 任务：数据、逻辑组件和状态
    /// </summary>
    public class Task
    {
        public TaskData taskData;
        public TaskComponent component;
        public TaskEnum state;
    }
}
