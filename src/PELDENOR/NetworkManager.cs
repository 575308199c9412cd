/*
 * Connects over TCP without blocking: SetIPPort must come first, ConnectServer starts the attempt
 * and sets a deadline, and OnUpdate, called each frame, raises ConnectSuccessEvent or
 * ConnectFailEvent once per attempt. After success, server messages are read as UTF-8 lines.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using PELDENOR.GameFacde;

namespace PELDENOR
{
    /// <summary>
    /// 网络管理器：连接结果在之后的帧里由Facde的Update发出
    /// </summary>
    public class NetworkManager
    {
        public event NWAction ConnectSuccessEvent;
        public event NWAction ConnectFailEvent;
        public bool IsConnect { get; private set; }
        private string ip;
        private int port;
        private TcpClient client;
        private System.Threading.Tasks.Task connecting;
        private DateTime deadline;
        private StreamReader reader;

        public void SetIPPort(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        /// <summary>
        /// 开始连接后立即返回；seconds秒内没有应答即为失败
        /// </summary>
        public void ConnectServer(float seconds)
        {
            client = new TcpClient();
            connecting = client.ConnectAsync(ip, port);
            // With ConnectServer(3), an attempt still pending on the first OnUpdate more than 3 s
            // later is reported as failed.
            deadline = DateTime.Now.AddSeconds(seconds);
        }

        public void OnUpdate()
        {
            if (connecting == null)
            {
                return;
            }
            if (connecting.IsCompletedSuccessfully)
            {
                connecting = null;
                IsConnect = true;
                reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                ConnectSuccessEvent?.Invoke();
            }
            else if (connecting.IsCompleted || DateTime.Now > deadline)
            {
                connecting = null;
                client.Close();
                ConnectFailEvent?.Invoke();
            }
        }

        /// <summary>
        /// 读取服务器的下一条消息（一行UTF-8文本）
        /// </summary>
        public string ReceiveMessage()
        {
            // Blocks until a whole line arrives and gives null once the server closes the stream;
            // reader exists only after a successful connect.
            return reader.ReadLine();
        }

        public void DisconnectServer()
        {
            client.Close();
            IsConnect = false;
        }
    }
}
