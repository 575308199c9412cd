/*
 * Start screen panel. The connect button switches straight to the preview procedure when already
 * connected, or else starts a connection; the reader button loads a JSON file into the preview
 * procedure and switches to it; the quit button exits. While a connection attempt runs, the canvas
 * group blocks no raycasts: a failure turns them back on, and a success switches procedures
 * through the network event.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;
using PELDENOR;
using PELDENOR.GameFacde;

public class StartPanelLogic : BasePanel 
{
    public Button ConnectButton;
    public Button ReaderButton;
    public Button QuitButton;
    public override void OnInit()
    {
        base.OnInit();

        ConnectButton.onClick.AddListener(OnClickConnectButton);
        ReaderButton.onClick.AddListener(OnClickReaderButton);
        QuitButton.onClick.AddListener(OnQuitButton);
        // These handlers stay subscribed after the panel closes; nothing here removes them.
        Facde.M_Network.ConnectSuccessEvent += SwitchPreviewProcedure;
        Facde.M_Network.ConnectFailEvent += () => { canvasGroup.blocksRaycasts = true; };
    }
    public override void OnEnter()
    {
        base.OnEnter();
        // Reopening the panel re-enables clicks that a connect attempt turned off.
        canvasGroup.blocksRaycasts = true;
    }
    public override void OnClose()
    {
        base.OnClose();

    }
    /// <summary>
    /// 连接服务器
    /// </summary>
    public void OnClickConnectButton()
    {
        //连接服务器->切换到预览流程
        if (Facde.M_Network.IsConnect)
        {
            SwitchPreviewProcedure();
        }
        else
        {
            // The address and port are fixed here; a connection result arrives later through the
            // success or fail event.
            Facde.M_Network.SetIPPort("127.0.0.1", 20191);
            Facde.M_Network.ConnectServer(1);
        }
        // Set after either branch, so clicks stay blocked until a connect failure or the next
        // OnEnter re-enables them.
        canvasGroup.blocksRaycasts = false;

    }
    /// <summary>
    /// 读取本地文件
    /// </summary>
    public void OnClickReaderButton()
    {
        //读取文件->切换到预览流程
        string filepath = GlobalTools.GetOpenJsonFliePath();
        // A failed load is only logged: the panel stays open and the procedure is unchanged. The
        // file path is fetched outside the try.
        try
        {
            UWA_NetData netData = GlobalTools.LoadConfig<UWA_NetData>(filepath);
            Facde.M_Procedure.GetProcedure<PreviewProdure>().UWA_Data = netData;
            SwitchPreviewProcedure(ENUM_ReadState.LOACL);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// 切换预览流程
    /// </summary>
    /// <param name="state"></param>
    public void SwitchPreviewProcedure(ENUM_ReadState state)
    {
        Facde.M_UI.PopPanel();
        // ReadState is set before SwitchProcedure so it is in place when the switch happens.
        Facde.M_Procedure.GetProcedure<PreviewProdure>().ReadState = state;
        Facde.M_Procedure.SwitchProcedure<PreviewProdure>();
    }

    /// <summary>
    /// 连接成功后调用
    /// </summary>
    public void SwitchPreviewProcedure()
    {
        // This parameterless form matches ConnectSuccessEvent and always selects the network read
        // mode.
        Facde.M_UI.PopPanel();
        Facde.M_Procedure.GetProcedure<PreviewProdure>().ReadState = ENUM_ReadState.NET;
        Facde.M_Procedure.SwitchProcedure<PreviewProdure>();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OnQuitButton()
    {
        Application.Quit();
    }
    /// <summary>
    /// 关闭游戏前调用该方法
    /// </summary>
    public void OnApplicationQuit()
    {
        // Disconnects only when a connection is open at quit.
        if (Facde.M_Network.IsConnect)
        {
            Facde.M_Network.DisconnectServer();
        }
    }

}
