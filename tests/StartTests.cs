/*
 * Drives the program in-process the way a user would. Run sends console output to a buffer, feeds
 * the given lines to Host.Main as input and returns the text. Count finds whole output lines, and
 * Answer pumps frames while a result arrives in later frames. The tests cover procedure callbacks,
 * per-frame events, the task chain, reading a show file, a TCP show on loopback port 20191, a
 * failed connect and quitting.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PELDENOR;
using PELDENOR.GameFacde;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 通过示例的场景运行程序，如同用户输入命令
/// </summary>
public class StartTests
{
    /// <summary>
    /// The example show is expected beside the test assembly.
    /// </summary>
    public static readonly string Show = Path.Combine(AppContext.BaseDirectory, "show.json");

    /// <summary>
    /// 搭建场景，逐行输入，返回输出
    /// </summary>
    internal static string Run(string input)
    {
        StringWriter output = new StringWriter();
        // Both streams are set before Host.Main so that every line it prints is captured and every
        // input line is read. The scene stays live after Main returns, and later Host.Line calls
        // rely on that.
        Console.SetOut(output);
        Console.SetIn(new StringReader(input));
        Host.Main();
        return output.ToString();
    }

    internal static int Count(string output, string line)
    {
        // The pattern is escaped so text like "Base (UnityEngine.GameObject)" matches literally.
        // Multiline anchors with an optional \r count only whole lines, under either line ending.
        return Regex.Matches(output, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    private static StartPanelLogic StartPanel()
    {
        // Returns null once the panel has been destroyed.
        return UnityEngine.Object.FindObjectsOfType<StartPanelLogic>().FirstOrDefault();
    }

    /// <summary>
    /// 连接结果在之后的帧里到来：逐帧等待，最多5秒
    /// </summary>
    internal static void Answer(Func<bool> answered)
    {
        // Loops up to 50 times, sleeping 100 ms and stepping a 0.1-second frame each time, and
        // stops as soon as answered is true. On timeout it returns quietly and leaves the failure
        // to the caller's asserts.
        for (int i = 0; i < 50 && !answered(); i++)
        {
            Thread.Sleep(100);
            Host.Frame(0.1f);
        }
    }

    [Fact]
    public void StartRunsLoginProcedureAndShowsStartPanel()
    {
        string output = Run("run 1.9\n");
        Assert.Equal(1, Count(output, "初始化流程1"));
        Assert.Equal(1, Count(output, "进入流程1"));
        // 1.9 seconds in 0.1-second frames gives 19 frames but only one whole second.
        Assert.Equal(19, Count(output, "每帧执行流程1"));
        Assert.Equal(1, Count(output, "每秒执行流程1"));
        Assert.NotNull(StartPanel());
    }

    [Fact]
    public void EventTestPrintsBaseEachFrame()
    {
        // 0.3 seconds gives three frames, one line each.
        Assert.Equal(3, Count(Run("run 0.3\n"), "Base (UnityEngine.GameObject)"));
    }

    [Fact]
    public void TaskInitSucceedsOnItsHundredAndFirstUpdateThenTaskLastRuns()
    {
        string output = Run("run 10\n");
        // 10 seconds is 100 updates and the first task has not yet succeeded. 10.1 seconds gives
        // the 101st, on which it succeeds and the second task starts and runs once.
        Assert.Equal(100, Count(output, "第一个任务执行中"));
        Assert.Equal(0, Count(output, "第一个任务执行成功"));
        output = Run("run 10.1\n");
        Assert.Equal(101, Count(output, "第一个任务执行中"));
        Assert.Contains("第一个任务执行成功\n进入第二个任务\n", output.Replace("\r", ""));
        Assert.Equal(1, Count(output, "第二个任务执行中"));
    }

    [Fact]
    public void ReaderLoadsShowIntoPreviewProcedure()
    {
        string output = Run("run 0.1\nclick Reader\n" + Show + "\n");
        PreviewProdure preview = Facde.M_Procedure.GetProcedure<PreviewProdure>();
        Assert.Equal(1, Count(output, "离开流程1"));
        Assert.Equal(ENUM_ReadState.LOACL, preview.ReadState);
        // The example show describes two drones.
        Assert.Equal(2, preview.UWA_Data.cmdSequence.Count);
        Assert.Null(StartPanel());
    }

    [Fact]
    public void ReaderOnlyLogsMissingOrBrokenFile()
    {
        string broken = Path.GetTempFileName();
        File.WriteAllText(broken, "not a show");
        // A missing path and then a non-JSON file are each only logged, and the start panel stays.
        string output = Run("run 0.1\nclick Reader\n/missing/show.json\nclick Reader\n" + broken + "\n");
        Assert.Contains("Could not find", output);
        Assert.Contains("Unexpected character", output);
        Assert.Equal(0, Count(output, "离开流程1"));
        Assert.NotNull(StartPanel());
    }

    [Fact]
    public void ConnectFliesServerShowAndQuitDisconnects()
    {
        // The listener must be running before Connect is clicked, and the program is expected to
        // dial this loopback port.
        TcpListener server = new TcpListener(IPAddress.Loopback, 20191);
        server.Start();
        try
        {
            Run("run 0.1\n");
            Host.Line("click Connect");
            using (TcpClient client = server.AcceptTcpClient())
            {
                // Newlines are stripped so the whole show arrives as one line ending in "\n".
                byte[] show = Encoding.UTF8.GetBytes(File.ReadAllText(Show).Replace("\n", "") + "\n");
                client.GetStream().Write(show, 0, show.Length);
                Answer(() => Facde.M_Network.IsConnect);
                Assert.Null(StartPanel());
                Assert.Equal(ENUM_ReadState.NET, Facde.M_Procedure.GetProcedure<PreviewProdure>().ReadState);
                Host.Line("run 3.1");
                PreviewTests.At(GlobalVariable.UWA_EntityArray[0], 0, 10, 0);
                PreviewTests.At(GlobalVariable.UWA_EntityArray[1], 0, 8, 0);
                Host.Line("quit");
                Assert.False(Facde.M_Network.IsConnect);
                client.ReceiveTimeout = 5000;
                // Read returning 0 means the program closed its end after quit. The 5-second
                // timeout keeps the test from hanging.
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void FailedConnectGivesInputBackAndIgnoresClicksUntilThen()
    {
        Run("run 0.1\n");
        Console.SetIn(new StringReader(Show + "\n"));
        Host.Line("click Connect");
        Host.Line("click Reader");
        // During the connect attempt the panel stops taking raycasts, so the Reader click has no
        // effect.
        Assert.False(StartPanel().canvasGroup.blocksRaycasts);
        Answer(() => StartPanel().canvasGroup.blocksRaycasts);
        Assert.True(StartPanel().canvasGroup.blocksRaycasts);
        // Because Reader was ignored, the show path is still the next unread input line.
        Assert.Equal(Show, Console.ReadLine());
    }

    [Fact]
    public void QuitButtonEndsProgram()
    {
        // Quit stops frames, so only the first 0.1 second prints its "Base" line.
        Assert.Equal(1, Count(Run("run 0.1\nclick Quit\nrun 0.1\n"), "Base (UnityEngine.GameObject)"));
        Assert.False(Host.running);
    }
}
