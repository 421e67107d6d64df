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
            int lpt = 104;
            // If port is not a number, TryParse sets lpt to 0, so the listener uses a port the OS
            // picks instead of 104.
            if (port != null)
                int.TryParse(port.ToString(), out lpt);

            // This constructor listens on all local addresses.
            listener = new TcpListener(lpt);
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

                    Thread thread = new Thread(doit) { IsBackground = true };
                    thread.Start((object)_client);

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

        public void doit(object _client2)
        {
            TcpClient client2 = _client2 as TcpClient;
            WrappedStream netIn = null;
            // The stream and the socket are closed on both paths, also for a client that has left
            // before its endpoint or stream is read.
            try
            {
                DicomHandler handler = new DicomHandler(client2.Client.RemoteEndPoint.ToString());
                handler.UI = ScpRuntime.GetInstance().UI;
                ScpRuntime.GetInstance().UI.AddItemToListBox($@"---------------" + "Connected:" + client2.Client.RemoteEndPoint + @"---------------");
                netIn = new WrappedStream(client2.GetStream());

                handler.run(netIn);
                netIn.close();

                client2.Close();
            }
            catch (Exception e)
            {
                netIn?.close();

                client2.Close();

                ScpRuntime.GetInstance().UI.AddItemToListBox("异常信息");
                ScpRuntime.GetInstance().UI.AddItemToListBox(e.Message);
                ScpRuntime.GetInstance().UI.AddItemToListBox(e.StackTrace);

            }

        }
    }
}
