/// <summary>
/// 无人机状态
/// </summary>
public enum ENUM_UWAEntityState
{
    NULL,
    STOP,
    Preview,
    PLAYBACK
}
