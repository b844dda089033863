/*
 * Runs a one-shot HTTP server for tests. The constructor picks a free loopback port, starts
 * listening, and a background thread serves one request with the handler's string, or a 500 with
 * the exception message if the handler throws. Dispose waits for that thread before closing the
 * listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers one request with what the handler returns.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public string Url { get; private set; }
        public Exception Error { get; private set; }

        public LoopbackServer(Func<HttpListenerRequest, string> handler)
        {
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(() =>
            {
                // Blocks until the single request arrives; no loop follows, so a second request is
                // never answered.
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    answer = handler(context.Request);
                }
                catch (Exception ex)
                {
                    // Stored so tests can assert that the handler did not throw.
                    Error = ex;
                    context.Response.StatusCode = 500;
                    answer = ex.Message;
                }
                // Disposing the writer closes the output stream, which completes the response the
                // client is waiting on.
                using (var writer = new StreamWriter(context.Response.OutputStream))
                    writer.Write(answer);
            }) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Port 0 makes the OS choose an unused port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            thread.Join(5000);
            listener.Close();
        }
    }
}
