namespace PELDENOR
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public class EventArgs
    {
        public object param;
    }
}
