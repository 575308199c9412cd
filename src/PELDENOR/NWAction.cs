namespace PELDENOR.GameFacde
{
    /// <summary>
    /// 无参委托
    /// </summary>
    public delegate void NWAction();
    /// <summary>
    /// 带一个参数的委托
    /// </summary>
    public delegate void NWAction<T>(T arg);
}
