/// <summary>
/// 面板类型，预制体路径见Resources/UIPanelType.json
/// </summary>
public enum UIPanelType
{
    StartPanel,
    PlayBackPanel
}
