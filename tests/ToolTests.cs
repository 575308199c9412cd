/*
 * Checks spawning a drone from the pool, parsing panel info from JSON, Bezier evaluation, and the
 * GameObject helpers for building child paths and getting or adding components.
 */
using System;
using PELDENOR;
using PELDENOR.GameFacde;
using UnityEngine;
using Xunit;

/// <summary>
/// 对象池、面板信息和工具方法
/// </summary>
public class ToolTests
{
    [Fact]
    public void SpawnedDroneHasSelfIllumMaterialAndBlackLight()
    {
        StartTests.Run("run 0.1\n");
        GameObject uwa = Facde.M_ObjectPool.Spawn("uwa");
        Assert.True(uwa.activeSelf);
        // Child "2" renders with the self-illuminating shader, and a newly spawned drone starts
        // with a black colour.
        Assert.Equal("Hidden/AlphaSelfIllum", uwa.transform.Find("2").GetComponent<Renderer>().material.shader.name);
        Assert.Equal(Color.black, uwa.GetComponent<UWAEntity>().CurrentColor);
    }

    [Fact]
    public void PanelInfoParsesItsType()
    {
        Assert.Equal(UIPanelType.PlayBackPanel, JsonUtility.FromJson<UIPanelInfo>("{\"panelTypeString\":\"PlayBackPanel\"}").panelType);
        // An unknown type name makes deserialization itself throw ArgumentException.
        Assert.Throws<ArgumentException>(() => JsonUtility.FromJson<UIPanelInfo>("{\"panelTypeString\":\"NoPanel\"}"));
    }

    [Fact]
    public void BezierValueBlendsControlPoints()
    {
        // Linear case: 0.25 of the way from 0 to 10 gives 2.5. A single point returns itself.
        // Quadratic at t = 0.5 gives 0.25·(0,0) + 0.5·(5,10) + 0.25·(10,0) = (5,5).
        Assert.Equal(new Vector3(2.5f, 0, 0), MathTools.BezierValue(0.25f, new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0) }));
        Assert.Equal(new Vector3(1, 2, 3), MathTools.BezierValue(0.5f, new[] { new Vector3(1, 2, 3) }));
        Assert.Equal(new Vector3(5, 5, 0), MathTools.BezierValue(0.5f, new[] { new Vector3(0, 0, 0), new Vector3(5, 10, 0), new Vector3(10, 0, 0) }));
    }

    [Fact]
    public void AddNewChildFollowsPathAndGetOrAddComponentReuses()
    {
        GameObject root = new GameObject("root");
        // Missing "a" and "b" are created along the way, and "c" is returned.
        GameObject c = root.AddNewChild(null, "a/b/c");
        Assert.Same(c, root.transform.Find("a").Find("b").Find("c").gameObject);
        // A child that already exists on the path is reused rather than duplicated.
        Assert.Same(root.transform.Find("a").gameObject, root.AddNewChild(null, "a"));
        GameObject loose = new GameObject("loose");
        // A given object is reparented under root and returned.
        Assert.Same(loose, root.AddNewChild(loose));
        Assert.Same(root.transform, loose.transform.parent);
        Light light = c.GetOrAddComponent<Light>();
        Assert.Same(light, c.GetOrAddComponent<Light>());
        // Looking up the component by its type name returns the same component as the generic
        // GetComponent.
        Assert.Same(c.GetOrAddComponent("TaskInitLogic"), c.GetComponent<TaskInitLogic>());
        // A null parent yields null instead of throwing.
        Assert.Null(((GameObject)null).AddNewChild());
    }
}
