using UnityEngine;
using PELDENOR;

/// <summary>
/// 预览流程
/// </summary>
public class PreviewProdure : ProcedureBase
{
    //数据来源
    public ENUM_ReadState ReadState;
    //演出数据
    public UWA_NetData UWA_Data;
    //每架无人机当前的命令序号
    public int[] UWA_CurrentStep;
    //每架无人机当前的颜色序号
    public int[] UWA_CurrentColorStep;
    //预览开始后的时间（秒）
    public float TimeTag;

    public override void OnInit()
    {
    }

    public override void OnEnter(ProcedureBase lastProcedure)
    {
    }

    public override void OnLeave(ProcedureBase nextProcedure)
    {
    }

    public override void OnUpdate()
    {
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnUpdateSecond()
    {
    }
}
