using UnityEngine;

/// <summary>
/// 全局变量
/// </summary>
public static class GlobalVariable
{
    //所有无人机的状态
    public static ENUM_UWAEntityState UWA_EntityState;
    //无人机物体，下标为无人机id
    public static GameObject[] UWA_EntityArray;
    //无人机是否已完成预览
    public static bool PreviewLock;
}
