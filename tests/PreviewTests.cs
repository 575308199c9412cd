/*
 * Checks previewing a show read from a file. At compares a drone's position within 0.05 per axis,
 * Light reads the colour of child "2"/"colorLight", and Radius measures the distance from the
 * vertical axis. The main test advances the clock step by step and checks light colours, record
 * count and positions until both drones land and the preview clock stops. The second test writes
 * its own one-drone show to a temp file and checks where the drone holds after an orbit.
 */
using System;
using System.IO;
using PELDENOR.GameFacde;
using UnityEngine;
using Xunit;

/// <summary>
/// 从文件预览example/show.json
/// </summary>
public class PreviewTests
{
    internal static void At(GameObject uwa, float x, float y, float z)
    {
        Vector3 position = uwa.transform.position;
        // Each axis is compared separately, so an error of up to 0.05 on every axis still passes.
        Assert.Equal(new[] { x, y, z }, new[] { position.x, position.y, position.z }, (a, b) => Math.Abs(a - b) < 0.05f);
    }

    internal static Color Light(GameObject uwa)
    {
        return uwa.transform.Find("2").Find("colorLight").GetComponent<Light>().color;
    }

    private static float Radius(GameObject uwa)
    {
        Vector3 position = uwa.transform.position;
        // Height is ignored, so (3, 9, 4) gives 5.
        return (float)Math.Sqrt(position.x * position.x + position.z * position.z);
    }

    [Fact]
    public void PreviewFromFileFliesCommandsAndColoursUntilLanded()
    {
        StartTests.Run("run 0.1\nclick Reader\n" + StartTests.Show + "\nrun 0.1\n");
        GameObject[] uwa = GlobalVariable.UWA_EntityArray;
        Assert.Equal("1", uwa[1].GetComponent<UWAEntity>().IdText.text);
        Assert.Equal(Color.black, Light(uwa[1]));
        Host.Line("run 1");
        Assert.Equal(Color.black, Light(uwa[0]));
        Assert.Equal(new Color(0, 1, 0), Light(uwa[1]));
        Host.Line("run 2");
        At(uwa[0], 0, 10, 0);
        At(uwa[1], 0, 8, 0);
        Assert.Equal(new Color(1, 0, 0), Light(uwa[0]));
        // By this point (3.2 seconds of run time) the first drone holds six records.
        Assert.Equal(6, uwa[0].GetComponent<UWAEntity>().UWA_RecordDatas.Count);
        // 高度略低于10时，移动保持原高度
        uwa[0].transform.position = new Vector3(0, 9.99f, 0);
        Host.Line("run 3");
        At(uwa[0], 5, 10, 0);
        At(uwa[1], 0, 8, 4);
        Host.Line("run 3");
        Assert.Equal(new Color(0, 0, 1), Light(uwa[0]));
        // After orbiting, drone 0 keeps height 10 at radius 5, and drone 1 is at radius 4 from the
        // axis.
        Assert.Equal(10, uwa[0].transform.position.y, 0.05f);
        Assert.Equal(5, Radius(uwa[0]), 0.01f);
        Assert.Equal(4, Radius(uwa[1]), 0.01f);
        Host.Line("run 1.9");
        Assert.Equal(20, uwa[1].transform.position.y, 0.05f);
        Host.Line("run 5");
        At(uwa[0], 5, 0, 0);
        At(uwa[1], 0, 0, -4);
        PreviewProdure preview = Facde.M_Procedure.GetProcedure<PreviewProdure>();
        // Once both drones have landed, TimeTag stops advancing, so one more second leaves it
        // unchanged.
        float end = preview.TimeTag;
        Host.Line("run 1");
        Assert.Equal(end, preview.TimeTag);
    }

    [Fact]
    public void OrderWithoutTargetAfterOrbitHoldsTheDroneOnItsOrbit()
    {
        string show = Path.Combine(Path.GetTempPath(), "orbit.json");
        // A single-drone show with six commands, their data, their times and one colour entry.
        File.WriteAllText(show, "{\"cmdSequence\":[[0,1,3,12,4,2]],\"dataSequence\":[[[],[6,0],[0,0,4,0,0,0],[0,0,0,0,0,0,1,0,0],[],[0,0]]],"
            + "\"timeSequence\":[[5,20,40,80,100,120]],\"colorTime\":[[0]],\"color\":[[[255,255,255]]]}");
        StartTests.Run("run 0.1\nclick Reader\n" + show + "\nrun 10\n");
        GameObject uwa = GlobalVariable.UWA_EntityArray[0];
        // Ten seconds in, the drone must still be on a radius-4 circle at height 6.
        Assert.Equal(4, Radius(uwa), 0.01f);
        Assert.Equal(6, uwa.transform.position.y, 0.05f);
    }
}
