/*
 * Replays recorded drone data: entering sets STOP and shows the playback panel, the panel's button
 * starts from record 0, and OnUpdate steps index every RecordFixTime seconds, calling each drone's
 * playback action. Dragging the scrollbar stops playback and sends each drone a fractional record
 * position.
 */
using UnityEngine;
using PELDENOR;
using PELDENOR.GameFacde;

/// <summary>
/// 回放流程：按记录回放，或按进度条跳到某条记录
/// </summary>
public class PlayBackProdurce : ProcedureBase
{
    //当前回放的记录序号
    public int index;
    private float playTime;

    public override void OnInit()
    {
    }

    public override void OnEnter(ProcedureBase lastProcedure)
    {
        GlobalVariable.UWA_EntityState = ENUM_UWAEntityState.STOP;
        Facde.M_UI.PushPanel(UIPanelType.PlayBackPanel);
    }

    public override void OnLeave(ProcedureBase nextProcedure)
    {
    }

    /// <summary>
    /// 回放时每隔RecordFixTime移到下一条记录，到最后一条时停止
    /// </summary>
    public override void OnUpdate()
    {
        if (GlobalVariable.UWA_EntityState != ENUM_UWAEntityState.PLAYBACK)
        {
            return;
        }
        // Timing and the end check use the first drone's interval and record count for all drones.
        UWAEntity first = GlobalVariable.UWA_EntityArray[0].GetComponent<UWAEntity>();
        playTime += Time.deltaTime;
        if (playTime < first.RecordFixTime)
        {
            return;
        }
        // The overshoot is dropped: with RecordFixTime 0.25 and 0.1 s frames, a step comes every
        // third frame, 0.3 s apart.
        playTime = 0;
        // At the last record (Count − 1) playback stops instead of stepping past the end.
        if (index >= first.UWA_RecordDatas.Count - 1)
        {
            GlobalVariable.UWA_EntityState = ENUM_UWAEntityState.STOP;
            return;
        }
        index++;
        PlayBackPreview();
    }

    /// <summary>
    /// 回放按钮：从第一条记录开始回放
    /// </summary>
    public void PlayBack()
    {
        index = 0;
        playTime = 0;
        GlobalVariable.UWA_EntityState = ENUM_UWAEntityState.PLAYBACK;
        PlayBackPreview();
    }

    private void PlayBackPreview()
    {
        foreach (GameObject uwa in GlobalVariable.UWA_EntityArray)
        {
            uwa.GetComponent<UWAEntity>().UWA_PlayBackPreviewAciton();
        }
    }

    /// <summary>
    /// 拖动进度条：value为0到1，乘以记录数得到记录序号
    /// </summary>
    public void ScrollbarPlayBack(float value)
    {
        GlobalVariable.UWA_EntityState = ENUM_UWAEntityState.STOP;
        foreach (GameObject uwa in GlobalVariable.UWA_EntityArray)
        {
            UWAEntity entity = uwa.GetComponent<UWAEntity>();
            // Value 0.5 with 40 records passes 20; value 1 passes 40, the record count itself.
            entity.UWA_PlayBackOnScrobarAciton(value * entity.UWA_RecordDatas.Count);
        }
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnUpdateSecond()
    {
    }
}
