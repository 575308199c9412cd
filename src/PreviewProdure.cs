/*
 * On enter it takes show data from the server's next line when ReadState is NET, otherwise uses
 * UWA_Data as already set, spawns one drone per command sequence and sets state Preview. Each
 * frame it advances per-drone command and colour steps against TimeTag and has each drone apply
 * its action, light and over-check. When PreviewLock is true after every drone's check, it
 * switches to PlayBackProdurce.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using PELDENOR;
using PELDENOR.GameFacde;

/// <summary>
/// 预览流程：每架无人机按时间执行自己的命令和颜色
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

    /// <summary>
    /// 网络读取时演出数据是服务器的下一条消息；每架无人机从"uwa"池生成，id为其序号
    /// </summary>
    public override void OnEnter(ProcedureBase lastProcedure)
    {
        if (ReadState == ENUM_ReadState.NET)
        {
            // ReceiveMessage blocks until the whole line has arrived.
            UWA_Data = JsonConvert.DeserializeObject<UWA_NetData>(Facde.M_Network.ReceiveMessage());
        }
        // The drone count comes from cmdSequence; the other lists are indexed by the same drone
        // number.
        int count = UWA_Data.cmdSequence.Count;
        GlobalVariable.UWA_EntityArray = new GameObject[count];
        UWA_CurrentStep = new int[count];
        UWA_CurrentColorStep = new int[count];
        TimeTag = 0;
        for (int i = 0; i < count; i++)
        {
            GameObject uwa = Facde.M_ObjectPool.Spawn("uwa");
            UWAEntity entity = uwa.GetComponent<UWAEntity>();
            entity.id = i;
            entity.IdText.text = i.ToString();
            GlobalVariable.UWA_EntityArray[i] = uwa;
        }
        GlobalVariable.UWA_EntityState = ENUM_UWAEntityState.Preview;
    }

    public override void OnLeave(ProcedureBase nextProcedure)
    {
    }

    /// <summary>
    /// 第一帧执行命令0；当前命令的时间加0.1秒余量过后命令已完成，执行下一条命令，最后一条保持。
    /// 所有无人机都完成后切换到回放流程
    /// </summary>
    public override void OnUpdate()
    {
        // TimeTag is 0 only on the first update after entering, so command 0 runs once for every
        // drone then.
        bool firstFrame = TimeTag == 0;
        bool over = true;
        TimeTag += Time.deltaTime;
        for (int i = 0; i < UWA_CurrentStep.Length; i++)
        {
            UWAEntity entity = GlobalVariable.UWA_EntityArray[i].GetComponent<UWAEntity>();
            if (firstFrame)
            {
                entity.UWA_EntityExecuteAction();
            }
            else if (UWA_CurrentStep[i] < UWA_Data.cmdSequence[i].Count - 1
                && TimeTag > UWA_Data.timeSequence[i][UWA_CurrentStep[i]] / 10 + 0.1f)
            {
                // timeSequence is in tenths: a command ending at 35 counts as done once TimeTag
                // passes 3.6 s, and the next command starts; the last command is never passed.
                UWA_CurrentStep[i]++;
                entity.UWA_EntityExecuteAction();
            }
            List<float> colorTime = UWA_Data.colorTime[i];
            // Start times are in tenths, so TimeTag * 10 compares directly: at TimeTag 1.2 and a
            // next start of 12 the colour step advances, at most once per frame.
            if (UWA_CurrentColorStep[i] < colorTime.Count - 1 && TimeTag * 10 >= colorTime[UWA_CurrentColorStep[i] + 1])
            {
                UWA_CurrentColorStep[i]++;
            }
            entity.UWA_EntityLightExecuteAction();
            entity.CheckItOver();
            over &= GlobalVariable.PreviewLock;
        }
        if (over)
        {
            Facde.M_Procedure.SwitchProcedure<PlayBackProdurce>();
        }
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnUpdateSecond()
    {
    }
}
