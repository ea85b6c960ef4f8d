using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using StreamGuard1;

namespace com.allario.service
{
    /// <summary>
    /// Listens on the results page port and answers each request with an HtmlResultsWorker.
    /// </summary>
    class HtmlResultsServer
    {
        private Configuration configuration;
        private TcpListener listener;

        public HtmlResultsServer(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public void start()
        {
            listener = new TcpListener(IPAddress.Any, configuration.HtmlResultsSettings.HttpServerPort);
            listener.Start();
            Thread thread = new Thread(listen);
            thread.IsBackground = true;
            thread.Start();
        }

        private void listen()
        {
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                // read the request; every request gets the results page
                socket.Receive(new byte[4096]);
                HtmlResultsWorker worker = new HtmlResultsWorker(ref socket, configuration);
                Thread thread = new Thread(worker.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
