/*
 * Stands in for a controller's HTTP endpoint. The constructor picks a free loopback port, starts
 * an HttpListener on it and starts a background thread that serves requests one after another. For
 * each request it records the body, path and Authorization header, then answers with the current
 * Status and Reply. Filer hands out an NaFiler aimed at that port over HTTP, and Dispose closes
 * the listener, which ends the serving thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.Ontapi.Tests
{
    /// <summary>
    /// A one-connection-at-a-time HTTP server on 127.0.0.1 that answers every request with the
    /// status and body the test sets, and keeps what it received.
    /// </summary>
    internal sealed class ReplyServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly int Port;
        public int Status = 200;
        public string Reply = "<results status=\"passed\"/>";
        public readonly List<string> Paths = new List<string>();
        public readonly List<string> Bodies = new List<string>();
        public readonly List<string> Authorizations = new List<string>();

        public ReplyServer()
        {
            // Binding to port 0 lets the system choose an unused port; the probe is stopped so the
            // HttpListener can take that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public NaFiler Filer(string user = "root", string password = "secret", string domain = null)
        {
            NaFiler filer = new NaFiler(IPAddress.Loopback, new NetworkCredential(user, password, domain), false);
            filer.Protocol = ServerProtocol.HTTP;
            filer.Port = Port;
            return filer;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContext throws and the thread returns.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    Bodies.Add(reader.ReadToEnd());
                }
                Paths.Add(context.Request.Url.AbsolutePath);
                Authorizations.Add(context.Request.Headers["Authorization"]);
                // Status and Reply are read on each request, so a test can change them before each
                // call.
                byte[] reply = Encoding.UTF8.GetBytes(Reply);
                context.Response.StatusCode = Status;
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
