// 演出服务器的替身（stand-in for the show server）：监听127.0.0.1:20191，
// 把命令行指定的演出文件作为一行发给每个客户端，并保持连接直到客户端关闭。
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class ShowServer
{
    public static void Main(string[] args)
    {
        // json字符串中没有换行，去掉换行后整个文件就是一行
        byte[] show = Encoding.UTF8.GetBytes(File.ReadAllText(args[0]).Replace("\r", "").Replace("\n", "") + "\n");
        TcpListener listener = new TcpListener(IPAddress.Loopback, 20191);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:20191");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client, show));
        }
    }

    private static void Serve(TcpClient client, byte[] show)
    {
        Console.WriteLine("client connected");
        using (client)
        {
            NetworkStream stream = client.GetStream();
            stream.Write(show, 0, show.Length);
            byte[] buffer = new byte[256];
            while (stream.Read(buffer, 0, buffer.Length) > 0)
            {
            }
        }
        Console.WriteLine("client closed");
    }
}
