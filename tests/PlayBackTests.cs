/*
 * Tests replay after a preview has run to its end. A helper loads show.json through the Reader
 * button and runs 17 seconds until the state reaches STOP. It then returns the first drone's
 * recorded samples. Each test either presses PlayBack or drags the progress control, and compares
 * the drone's light, position, logged output and playback index against those records.
 */
using System.Collections.Generic;
using PELDENOR.GameFacde;
using UnityEngine;
using Xunit;

/// <summary>
/// 预览结束后回放记录
/// </summary>
public class PlayBackTests
{
    private static List<UWA_RecordData> PreviewToTheEnd()
    {
        // The first 0.1 second lets the start panel come up before the click, and Reader takes the
        // next input line as the file path.
        StartTests.Run("run 0.1\nclick Reader\n" + StartTests.Show + "\nrun 17\n");
        Assert.Equal(ENUM_UWAEntityState.STOP, GlobalVariable.UWA_EntityState);
        return GlobalVariable.UWA_EntityArray[0].GetComponent<UWAEntity>().UWA_RecordDatas;
    }

    [Fact]
    public void PlayBackButtonReplaysRecordsFromTheStart()
    {
        List<UWA_RecordData> records = PreviewToTheEnd();
        GameObject uwa = GlobalVariable.UWA_EntityArray[0];
        Host.Line("click PlayBack");
        Host.Line("run 0.1");
        Assert.Equal(ENUM_UWAEntityState.PLAYBACK, GlobalVariable.UWA_EntityState);
        Assert.Equal(records[0].RecordUWALight, PreviewTests.Light(uwa));
        Host.Line("run 3");
        // At 3.1 seconds of playback the light is expected to equal record 6's, not record 0's.
        Assert.Equal(records[6].RecordUWALight, PreviewTests.Light(uwa));
        Host.Line("run 20");
        Assert.Equal(ENUM_UWAEntityState.STOP, GlobalVariable.UWA_EntityState);
        // Playback ends at index Count - 1, and the drone must rest at that last record's
        // position.
        Assert.Equal(records.Count - 1, Facde.M_Procedure.GetProcedure<PlayBackProdurce>().index);
        Vector3 last = records[records.Count - 1].RecordUWAPos;
        PreviewTests.At(uwa, last.x, last.y, last.z);
    }

    [Fact]
    public void DraggingProgressPutsDronesAtThatRecord()
    {
        // The drag comes one second into playback. A value of 0.5 maps to records[Count / 2]; with
        // 7 records that is index 3.
        string output = StartTests.Run("run 0.1\nclick Reader\n" + StartTests.Show + "\nrun 17\nclick PlayBack\nrun 1\ndrag Progress 0.5\n");
        List<UWA_RecordData> records = GlobalVariable.UWA_EntityArray[0].GetComponent<UWAEntity>().UWA_RecordDatas;
        UWA_RecordData half = records[records.Count / 2];
        Assert.Equal(ENUM_UWAEntityState.STOP, GlobalVariable.UWA_EntityState);
        PreviewTests.At(GlobalVariable.UWA_EntityArray[0], half.RecordUWAPos.x, half.RecordUWAPos.y, half.RecordUWAPos.z);
        // The drag also prints that record's time and command.
        Assert.Contains(string.Format("时间{0},命令{1}", half.RecordTime, half.RecordUWACmd), output);
    }
}
