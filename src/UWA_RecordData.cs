/*
 * Plain public fields for one drone record, with no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 无人机的一次记录
/// </summary>
public class UWA_RecordData
{
    public float RecordTime;
    public Vector3 RecordTargetPos;
    public float RecordtimeDifference;
    public int RecordUWACmd;
    public Color RecordUWALight;
    public Vector3 RecordUWAPos;
    public int RecordCurrentStep;
}
