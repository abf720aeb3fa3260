/*
 * Starts an HttpListener on a free loopback port and answers each incoming request on a background
 * thread with bytes from a reply function. It records each request's path and body in arrival
 * order. Tests build URLs from Root and inspect Paths and Bodies after their calls. Dispose closes
 * the listener, which makes the blocked GetContext throw and so ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CustomerTradingSystem.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers every request with one reply and keeps what it was sent.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        /// <summary>
        /// Builds the response bytes from the request and its already-read UTF-8 body.
        /// </summary>
        private readonly Func<HttpListenerRequest, string, byte[]> m_Reply;

        public readonly List<string> Paths = new List<string>();
        public readonly List<string> Bodies = new List<string>();

        public string Root { get; private set; }

        /// <summary>
        /// Wraps a fixed reply string as a function that returns its UTF-8 bytes for any request.
        /// </summary>
        public LoopbackServer(string reply) : this((request, body) => Encoding.UTF8.GetBytes(reply)) { }

        public LoopbackServer(Func<HttpListenerRequest, string, byte[]> reply)
        {
            m_Reply = reply;
            // Starting a TcpListener on port 0 makes the operating system pick a free port. The
            // port is released again and then used in the HttpListener prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port;
            m_Listener.Prefixes.Add(Root + "/");
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext blocks until a request arrives. Once Dispose closes the listener it
                // throws, and the catch ends the thread.
                try { context = m_Listener.GetContext(); }
                catch { return; }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // Both lists are updated under one lock, so Paths[i] and Bodies[i] always describe
                // the same request.
                lock (Paths)
                {
                    Paths.Add(context.Request.Url.PathAndQuery);
                    Bodies.Add(body);
                }
                byte[] data = m_Reply(context.Request, body);
                // The length is set before writing, so the response is sent with a fixed
                // Content-Length.
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }
}
