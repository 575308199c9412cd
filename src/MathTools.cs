using System;
using UnityEngine;

/// <summary>
/// 数学工具类
/// </summary>
public static class MathTools
{
    /// <summary>
    /// 贝塞尔曲线计算
    /// </summary>
    /// <param name="points">控制点</param>
    /// <param name="t">参数</param>
    /// <returns></returns>
    public static Vector3 BezierValue(float t, Vector3[] points)
    {
        // Each pass k blends neighbouring points by t, leaving n-k points, and after n-1 passes
        // temp[0] lies on the curve; a single point is the curve itself. For example, (0,0,0) and
        // (10,0,0) at t = 0.25 give (2.5,0,0).
        if (points.Length < 1) throw new ArgumentOutOfRangeException();
        int n = points.Length;
        Vector3[] temp = new Vector3[n];
        temp[0] = points[0];

        for (int k = 1; k < n; k++)
        {
            for (int i = 0; i < n - k; i++)
            {
                if (k == 1)
                {
                    //如果当前计算的k等于1，则当前的定点集从Point取值
                    temp[i].x = points[i].x * (1 - t) + points[i + 1].x * t;
                    temp[i].y = points[i].y * (1 - t) + points[i + 1].y * t;
                    temp[i].z = points[i].z * (1 - t) + points[i + 1].z * t;
                }
                else
                {
                    //如果当前计算的k不等于1，则当前的定点集为temp[i, temp[i + 1]
                    temp[i].x = temp[i].x * (1 - t) + temp[i + 1].x * t;
                    temp[i].y = temp[i].y * (1 - t) + temp[i + 1].y * t;
                    temp[i].z = temp[i].z * (1 - t) + temp[i + 1].z * t;
                }
            }
        }
        return temp[0];
    }
}
