/*
 * Drives one drone in the scene from command data held by the preview procedure. When the preview
 * triggers it, GetUWADataForSelf reads the drone's current step, works out a time span and a
 * target, and Update then moves, circles or spirals toward it each frame according to the global
 * entity state; GetUWADataColorForSelf updates the light colour. During preview the drone samples
 * its own state into UWA_RecordDatas at a fixed interval. Playback replays those samples by index,
 * either step by step or from a scrollbar value. Coordinates in dataSequence are stored as
 * low/high byte pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELDENOR.GameFacde;
/// <summary>
/// UWA逻辑实体类
/// </summary>
public class UWAEntity : MonoBehaviour
{
    //Id
    public int id;
    //颜色
    public Color CurrentColor;
    //当前位置
    public Vector3 CurrentPos;
    //目标位置
    public Vector3 TargetPos;
    //每条命令执行时的开始位置
    public Vector3 StartPos;
    //当前命令参数
    public int CurrentOrder;
    //旋转圈数
    public float CircleNum = 0;
    /// <summary>
    /// Seconds elapsed in the current motion. Each motion method runs only while this is at most
    /// its time span, and it is reset to 0 whenever a new target is taken.
    /// </summary>
    public float durTime = 0;
    //时间间隔
    public float Gaptime = 0;
    //需要执行当前命令的委托
    public NWAction UWA_EntityExecuteAction;
    //修改当前颜色的委托
    public NWAction UWA_EntityLightExecuteAction;
    //拖动进度条的委托
    public NWAction<float> UWA_PlayBackOnScrobarAciton;
    //点击回放按钮的委托
    public NWAction UWA_PlayBackPreviewAciton;
    //旋转方向
    public int Dir;

    //预览控制器
    public PreviewProdure Preview;
    //回放控制器
    public PlayBackProdurce Playback; 
    //每架无人机工作命令数据
    public UWA_NetData NetData;


    /// <summary>
    /// Material and light of child "2", recoloured together by ChangeUWALight.
    /// </summary>
    public Material _material;
    Light _light;

    public bool LightState = true;
    public List<UWA_RecordData> UWA_RecordDatas = new List<UWA_RecordData>();
    /// <summary>
    /// One sample is taken every RecordFixTime seconds during preview. With 0.5 s, a 10 s preview
    /// leaves about 20 records, and playback moves between them at the same 0.5 s spacing.
    /// </summary>
    public float RecordFixTime = 0.5f;
    public float RecordTime = 0;

    //id标签
    public TextMesh IdText;
    public Transform IdTextMesh;
    /// <summary>
    /// Start and end heights of the current spiral, set by order 13.
    /// </summary>
    public float OrginY;
    public float EndY;
    /// <summary>
    /// Requires a child "2" with a Renderer and a grandchild "colorLight" with a Light, or the Find
    /// and GetComponent chain throws. Reading Renderer.material gives this drone its own material
    /// instance, so colour changes stay per drone.
    /// </summary>
    public void Start()
    {
        Preview = Facde.M_Procedure.GetProcedure<PreviewProdure>();
        Playback = Facde.M_Procedure.GetProcedure<PlayBackProdurce>();
        NetData = Preview.UWA_Data;
        UWA_EntityExecuteAction = new NWAction(GetUWADataForSelf);
        UWA_EntityLightExecuteAction = new NWAction(GetUWADataColorForSelf);
        UWA_PlayBackOnScrobarAciton = ScrollbarPlayBack;
        UWA_PlayBackPreviewAciton = SetPlayBackPreviewData;
        Transform body = transform.Find("2");
        _material = body.GetComponent<Renderer>().material;
        _light = body.Find("colorLight").GetComponent<Light>();
    }
    private void LateUpdate()
    {

        // Runs in LateUpdate, after the frame's movement, so the id label faces the main camera
        // from the drone's final position.
        IdTextMesh.LookAt(Camera.main.transform.position);

    }



    public void Update()
    {
        // The global state selects what every drone does this frame; NULL and STOP freeze the
        // drone mid-motion without resetting durTime.
        switch (GlobalVariable.UWA_EntityState)
        {
            //空闲状态无需处理
            case ENUM_UWAEntityState.NULL:
                break;
            //暂停状态无需处理
            case ENUM_UWAEntityState.STOP:

                break;
            //正常预览无人机工作状态
            case ENUM_UWAEntityState.Preview:

                // Order 12 circles around TargetPos, 13 spirals up, 0 does nothing, and every
                // other order lerps in a straight line.
                if(CurrentOrder == 12)
                {
                    RotateObject(TargetPos, Gaptime);
                }
                else if(CurrentOrder == 13)
                {
                    // A spiral turns a fixed 180 degrees over Gaptime while lifting from OrginY to
                    // EndY.
                    UWA_Controller_SpiralUp(TargetPos, 180f, 
                        Gaptime, OrginY, EndY);
                }
                else if(CurrentOrder == 0)
                {
                }
                //速度保持一致
                else
                {
                    // Orders that set no target leave TargetPos equal to StartPos, so this lerp
                    // keeps the drone in place.
                    MoveLeapObject(StartPos, TargetPos, Gaptime);
                }

                ChangeUWALight(CurrentColor);
                // Frame time accumulates and the counter restarts at 0, dropping any overshoot.
                // With 0.3 s frames, a sample is taken at 0.6 s, so real spacing can exceed
                // RecordFixTime.
                RecordTime += Time.deltaTime;
                if (RecordTime >= RecordFixTime)
                {
                    RecordTime = 0;
                    RecordDataOnce();
                }

                break;
            //回放状态
            case ENUM_UWAEntityState.PLAYBACK:
                // Moves toward the next recorded position over the recording interval, so the
                // replay runs at recording speed.
                MoveLeapObject(StartPos, TargetPos, RecordFixTime);
                ChangeUWALight(CurrentColor);
                break;
        }
    }
    public void SetPlayBackPreviewData()
    {
        durTime = 0;
        // Starts a new leg from the present position to the record at Playback.index; resetting
        // durTime restarts the lerp. The index must be below the record count.
        StartPos = transform.position;
        TargetPos = UWA_RecordDatas[Playback.index].RecordUWAPos;
        CurrentColor = UWA_RecordDatas[Playback.index].RecordUWALight;
    }
    /// <summary>
    /// Manager脚本里定义的委托，无人机需要执行命令时把无人机id传入该脚本，规划好运动路线
    /// </summary>
    public void GetUWADataForSelf()
    {
        // Rereads the data so that a replaced Preview.UWA_Data is picked up.
        NetData = Preview.UWA_Data;
        durTime = 0;

        // The stored times are scaled by 10 against TimeTag, as in AnalysisColor. A stored time of
        // 50 at TimeTag 3 gives 5 - 3 + 0.1 = 2.1 s to complete the step.
        Gaptime = NetData.timeSequence[id][Preview.UWA_CurrentStep[id]] / 10 - Preview.TimeTag + 0.1f;
        StartPos = transform.position;
        // An order that sets no target of its own holds the drone where it is.
        TargetPos = StartPos;

        // AnalysisOrder may overwrite TargetPos and set circle or spiral fields for this order.
        CurrentOrder = NetData.cmdSequence[id][Preview.UWA_CurrentStep[id]];
        AnalysisOrder(CurrentOrder);
    }
    public void GetUWADataColorForSelf()
    {
        CurrentColor = AnalysisColor();
    }
    /// <summary>
    /// 移动(变速)
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="time"></param>
    private void MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {

        // durTime/time passes 1 on the last frame; Vector3.Lerp clamps t to the range 0 to 1, so
        // the position stops exactly at endPos.
        if (durTime <= time)
        {
            durTime += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, durTime / time);
        }
    }

    /// <summary>
    /// 移动（匀速）
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="time"></param>
    private void MoveLeapObject(Vector3 startPos, Vector3 endPos, float time)
    {
        // The position is the lerp at durTime/time, so for fixed ends the drone covers equal
        // distance per second of elapsed time.
        if (durTime <= time)
        {
            durTime += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, durTime / time);
        }
    }

    /// <summary>
    /// 旋转
    /// </summary>
    /// <param name="Point"></param>
    /// <param name="time"></param>
    public void RotateObject(Vector3 Point, float time)
    {
        if (durTime <= time)
        {
            durTime += Time.deltaTime;
            // Spreads CircleNum times 360 degrees over time. For example, CircleNum 2 over 4 s
            // turns 180 degrees per second.
            float speed = CircleNum * 360 / time * Time.deltaTime;
            // RotateObject and the spiral share the same Dir convention: 0 turns by a positive
            // angle about the up axis.
            if (Dir == 0)
            {
                transform.RotateAround(Point, Vector3.up, speed);
            }
            else
            {
                transform.RotateAround(Point, Vector3.up, -speed);
            }
        }
    }
    public Vector3 GetPos(int id)
    {
        // Bytes 0 and 1 give z, 2 and 3 give x, and 4 and 5 give y, each as high * 256 + low; for
        // example, bytes [16, 1] give z = 1 * 256 + 16 = 272.
        List<int> dataSequence = NetData.dataSequence[id][Preview.UWA_CurrentStep[id]];
        int z = dataSequence[1] * 256 + dataSequence[0];
        int x = dataSequence[3] * 256 + dataSequence[2];
        float y = dataSequence[5] * 256 + dataSequence[4];
        // Only order 10 uses the stored height. Other orders keep the current height as it is.
        if (NetData.cmdSequence[id][Preview.UWA_CurrentStep[id]] != 10)
        {
            y = transform.position.y;
        }
        return new Vector3(x, y, z);
    }
    /// <summary>
    ////获取旋转方向
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetDir(int id)
    {
        // Byte 8 of the current step's data holds the turning direction.
        return NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][8];
    }

    /// <summary>
    /// 获取上升高度
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Vector3 GetHight(int id)
    {
        Vector3 pos = transform.position;
        List<int> dataSequence = NetData.dataSequence[id][Preview.UWA_CurrentStep[id]];
        // Keeps x and z and replaces y with the height in bytes 0 and 1; bytes [244, 1] give 500.
        int height = dataSequence[1] * 256 + dataSequence[0];
        pos = new Vector3(pos.x, height, pos.z);
        return pos;
    }
    public Vector3 GetHight(int id,int index)
    {
        Vector3 pos = transform.position;
        // Same as above but for an explicit step index; CheckItOver uses it for the last data
        // step.
        List<int> dataSequence = NetData.dataSequence[id][index];
        int height = dataSequence[1] * 256 + dataSequence[0];
        pos = new Vector3(pos.x, height, pos.z);
        return pos;
    }
    //获取旋转圈心点
    public Vector3 GetCirclePoint(int id)
    {
        // The circle centre keeps the current height, because GetPos uses the stored y only for
        // order 10.
        return GetPos(id);
    }
    //获取旋转圈数
    public int GetCircleNum(int id)
    {
        // Byte 6 holds the number of laps RotateObject spreads over Gaptime.
        return NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][6];
    }
    //获取螺旋上升高度
    public float GetSpiralUpHight(int id)
    {
        // The spiral end height comes from bytes 6 and 7, as high * 256 + low.
        return NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][7] * 256 +
               NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][6];
    }

    public Vector3 GetSpiralUpCirclePoint()
    {
        // Uses the same x and z byte layout as GetPos, at the drone's current height.
        float y = transform.position.y;
        float x = NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][3] * 256 + NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][2];
        float z = NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][1] * 256 + NetData.dataSequence[id][Preview.UWA_CurrentStep[id]][0];
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// 解析命令
    /// </summary>
    /// <param name="order"></param>
    public void AnalysisOrder(int order)
    {
        //根据命令id处理数据 无人机需要的数据可以直接调用NetData里面的 

        switch (order)
        {
            // Cases with no body leave TargetPos as the caller set it, the start position, so
            // Update holds the drone still.
            case 0://待机命令
                break;
            case 1://上升
                TargetPos = GetHight(id);
                break;
            case 2://下降
                TargetPos = GetHight(id);
                break;
            case 3://移动
                TargetPos = GetPos(id);
                break;
            case 4://原地旋转
                break;
            case 5://设置高度
                TargetPos = GetHight(id);
                break;
            case 6://同步命令 
                break;
            case 7://水平曲线
                break;
            case 8://水平锥形曲线
                break;
            case 9://坠物
                break;
            case 10://抛物 x y 的具体位置 抓好z 再用 c
                TargetPos = GetPos(id);
                break;
            case 11://编队
                break;
            case 12://绕圈
                TargetPos = GetCirclePoint(id);
                // Dir and CircleNum are set on the entity stored at
                // GlobalVariable.UWA_EntityArray[id], while RotateObject on this instance reads
                // them, so that array entry must be this drone.
                UWAEntity uwa = GlobalVariable.UWA_EntityArray[id].GetComponent<UWAEntity>();   
                uwa.Dir = GetDir(id); 
                uwa.CircleNum = GetCircleNum(id);
                break;
            case 13://螺旋上升
                TargetPos = GetSpiralUpCirclePoint();
                Dir = GetDir(id);
                // The start height is taken now, so the spiral rises from where this order began.
                OrginY = transform.position.y;
                EndY = GetSpiralUpHight(id);
                break;
            case 50://音光效果
                break;
            case 51://结束语
                break;
            default:
                break;
        }
    }

    public void UWA_Controller_SpiralUp(Vector3 Point, 
        float angle, float time, float orginY, float endY)
    {
        if (durTime <= time)
        {
            durTime += Time.deltaTime;


            // The turn rate is angle over time; with angle 180 and time 2, the drone turns 90
            // degrees per second.
            float speed = angle / time * Time.deltaTime;

            // 0  顺时针
            if (Dir == 0)
            {
                transform.RotateAround(Point, Vector3.up, speed);
            }
            //逆时针     
            else
            {
                transform.RotateAround(Point, Vector3.up, -speed);
            }

            Vector3 pos = transform.position;
            // Mathf.Lerp clamps the fraction, so the height settles at endY once durTime reaches
            // time.
            pos.y = Mathf.Lerp(orginY, endY
                , durTime / time);
            transform.position = pos;
        }
    }

    /// <summary>
    /// 从数据中获取RGB
    /// </summary>
    /// <returns></returns>
    public Color AnalysisColor()
    {
        
        // Stays black until the current colour step's time is reached; colorTime 30 applies from
        // TimeTag 3 on. Channels are scaled from 0-255 to 0-1, so [255, 128, 0] gives about (1,
        // 0.5, 0).
        Color lastColor = Color.black;
        if(NetData.colorTime[id][Preview.UWA_CurrentColorStep[id]]
            <= Preview.TimeTag*10f)
        {
            List<int> colorSequence = NetData.color[id][Preview.UWA_CurrentColorStep[id]];
            lastColor = new Color(colorSequence[0]/255f,colorSequence[1]
                /255f, colorSequence[2]/255f);
            return lastColor;
        }
        return lastColor;
    }


    public void ChangeUWALight(Color color)
    {
        // Writes the colour to both the emission property of this drone's material and its point
        // light.
        _material.SetColor("_Emission", color);
        _light.color = color;
    }

    public void RecordDataOnce()
    {
        // Each record keeps the position reached, not only the target, so playback reproduces the
        // path actually flown.
        UWA_RecordDatas.Add(new UWA_RecordData {
            RecordTime=Preview.TimeTag,
            RecordTargetPos= TargetPos,
            RecordtimeDifference= Gaptime,
            RecordUWACmd= CurrentOrder,
            RecordUWALight= CurrentColor,
            RecordUWAPos=transform.position,
            RecordCurrentStep = Preview.UWA_CurrentStep[id]
        });
    }

    public void ScrollbarPlayBack(float _index)
    {
        // Truncates the value and clamps it from above: 7.9 with 5 records gives index 4. A value
        // of -1 or below, or an empty list, throws.
        int index = (int)_index;
        if (index >= UWA_RecordDatas.Count)
        {
            index = UWA_RecordDatas.Count - 1;
        }

        transform.position=UWA_RecordDatas[index].RecordUWAPos;
        ChangeUWALight(UWA_RecordDatas[index].RecordUWALight);
        Debug.LogFormat("时间{0},命令{1}", UWA_RecordDatas[index].RecordTime, UWA_RecordDatas[index].RecordUWACmd);
    }

    public void CheckItOver()
    {
        // Clears PreviewLock, then sets it again only at the last command step once the drone is
        // at or below the height of the last data step.
        GlobalVariable.PreviewLock = false;
        
        
        if (Preview.UWA_CurrentStep[id]
            != Preview.UWA_Data.cmdSequence[id].Count - 1)
        {
            //不是最后一步
        }
        else
        {
            Vector3 pos = GetHight(id, Preview.UWA_Data.dataSequence[id].Count - 1);
            if (transform.position.y <= pos.y)
            {
                GlobalVariable.PreviewLock = true;
            }
        }
    }
}
