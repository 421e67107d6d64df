using System;
using System.Net.Sockets;
using System.Threading;
using Dicom;
using NewScp.Properties;

namespace NewScp.OldEngine
{
    /// <summary>
    /// listenerStart blocks until the listener stops. Its object parameter fits
    /// ParameterizedThreadStart.
    /// </summary>
    public class TcpServer
    {
        private TcpClient _client;


        private TcpListener listener;

        //控制线程退出
        public void listenerStop()
        {
            // Stopping makes the blocked AcceptTcpClient throw, and that ends the accept loop.
            listener.Stop();
        }


        public TcpServer()
        {
        }

        public void listenerStart(object port)
        {
            int listenPort = 104;
            // If port is not a number, TryParse sets listenPort to 0, so the listener uses a port the OS
            // picks instead of 104.
            if (port != null)
                int.TryParse(port.ToString(), out listenPort);

            // This constructor listens on all local addresses.
            listener = new TcpListener(listenPort);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.portconflict, port));
                ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("异常：{0}", e.Message));
                // The window shows the service as started: it is put back to stopped.
                ScpRuntime.GetInstance().UI.BeginInvoke(new Action(ScpRuntime.GetInstance().UI.stop_ClickDelegate));
                return;
            }
            while (true)
            {
                try
                {
                    // Each client is handed to its thread as an argument, so the next accept
                    // overwriting _client leaves running handlers unaffected.
                    _client = null;
                    _client = listener.AcceptTcpClient();
                    var callingip = _client.Client.RemoteEndPoint.ToString().Split(':')[0];

                    Thread thread = new Thread(serveClient) { IsBackground = true };
                    thread.Start(_client);

                }
                catch (Exception)
                {
                    // A client that fails once accepted (it left at once) is closed and the loop
                    // goes on; a failing accept, as after a stop, ends the loop.
                    if (_client != null) { _client.Close(); continue; }
                    ScpRuntime.GetInstance().UI.AddItemToListBox("Acceptance Infomation:监听进程结束");
                    break;
                }

            }
        }

        public void serveClient(object clientObject)
        {
            TcpClient client = clientObject as TcpClient;
            WrappedStream netIn = null;
            // The stream and the socket are closed on both paths, also for a client that has left
            // before its endpoint or stream is read.
            try
            {
                DicomHandler handler = new DicomHandler(client.Client.RemoteEndPoint.ToString());
                handler.UI = ScpRuntime.GetInstance().UI;
                ScpRuntime.GetInstance().UI.AddItemToListBox($@"---------------" + "Connected:" + client.Client.RemoteEndPoint + @"---------------");
                netIn = new WrappedStream(client.GetStream());

                handler.run(netIn);
                netIn.close();

                client.Close();
            }
            catch (Exception e)
            {
                netIn?.close();

                client.Close();

                ScpRuntime.GetInstance().UI.AddItemToListBox("异常信息");
                ScpRuntime.GetInstance().UI.AddItemToListBox(e.Message);
                ScpRuntime.GetInstance().UI.AddItemToListBox(e.StackTrace);

            }

        }
    }
}
