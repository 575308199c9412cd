/// <summary>
/// 数据来源：服务器或本地文件
/// </summary>
public enum ENUM_ReadState
{
    NET,
    LOACL
}
