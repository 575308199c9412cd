using UnityEngine;
using PELDENOR;

/// <summary>
/// 回放流程
/// </summary>
public class PlayBackProdurce : ProcedureBase
{
    //当前回放的记录序号
    public int index;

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
