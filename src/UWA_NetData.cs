using System.Collections.Generic;

/// <summary>
/// 演出数据，每个列表中每架无人机一项
/// </summary>
public class UWA_NetData
{
    //命令序列
    public List<List<int>> cmdSequence;
    //每条命令的数据字节
    public List<List<List<int>>> dataSequence;
    //每条命令的完成时间（0.1秒）
    public List<List<float>> timeSequence;
    //每种颜色的开始时间（0.1秒）
    public List<List<float>> colorTime;
    //颜色RGB（0-255）
    public List<List<List<int>>> color;
}
