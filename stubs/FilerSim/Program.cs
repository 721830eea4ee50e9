// Stand-in for the storage controllers (a device that can't be had here). It serves the controller
// API that GaldaLor.Ontapi's NaFiler speaks (HTTP POST to /na_admin/api, the request object's XML as body, Basic
// credentials, reply <results status="passed|failed" reason="..." errno="N">payload</results>) for
// every <controller> of one XML state file, each on its own loopback address. Replies are built from
// the state; write calls change the state and the file is saved back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FilerSim
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string statePath = null;
            int? port = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else statePath = args[i];
            }
            if (statePath == null)
            {
                Console.Error.WriteLine("usage: mono FilerSim.exe <state.xml> [--port N]");
                return 2;
            }
            var sim = new Simulator(statePath, port);
            sim.Start();
            foreach (string prefix in sim.Prefixes) Console.WriteLine("FilerSim serving " + prefix);
            // Runs until killed (or stdin closes when started interactively with Enter).
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>A failed reply: errno symbol (from the shared table) and reason.</summary>
    public class SimFault : Exception
    {
        public readonly string Errno;
        public SimFault(string errno, string reason) : base(reason) { Errno = errno; }
    }

    public partial class Simulator : IDisposable
    {
        private readonly string statePath;
        private readonly int? port;
        private readonly object gate = new object();
        private readonly Dictionary<string, HttpListener> listeners = new Dictionary<string, HttpListener>();
        private Timer watcher;
        private XDocument state;
        private DateTime stamp;

        public List<string> Prefixes = new List<string>();

        public Simulator(string statePath, int? port = null)
        {
            this.statePath = Path.GetFullPath(statePath);
            this.port = port;
        }

        public void Start()
        {
            Load();
            Reconcile();
            // People and tests may edit the file while the simulator runs (e.g. mark a controller down).
            watcher = new Timer(_ =>
            {
                lock (gate)
                {
                    if (File.GetLastWriteTimeUtc(statePath) != stamp) Load();
                    Reconcile();
                }
            }, null, 1000, 1000);
        }

        /// <summary>Listens for every controller that is up, and stops listening for one that is down (up="false").</summary>
        private void Reconcile()
        {
            lock (gate)
            {
                foreach (XElement controller in state.Root.Elements("controller"))
                {
                    string address = (string)controller.Attribute("address");
                    bool up = (string)controller.Attribute("up") != "false";
                    HttpListener listener;
                    listeners.TryGetValue(address, out listener);
                    if (up && listener == null)
                    {
                        int p = port ?? (int?)controller.Attribute("port") ?? (int?)state.Root.Attribute("port") ?? 80;
                        string prefix = "http://" + address + ":" + p + GaldaLor.Ontapi.Filer.NaFiler.ApiPath + "/";
                        listener = new HttpListener();
                        listener.Prefixes.Add(prefix);
                        listener.Start();
                        listeners[address] = listener;
                        if (!Prefixes.Contains(prefix)) Prefixes.Add(prefix);
                        var thread = new Thread(() => Serve(listener, address)) { IsBackground = true };
                        thread.Start();
                    }
                    else if (!up && listener != null)
                    {
                        listeners.Remove(address);
                        listener.Close();
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                if (watcher != null) watcher.Dispose();
                foreach (HttpListener listener in listeners.Values)
                {
                    try { listener.Close(); } catch (Exception) { }
                }
                listeners.Clear();
            }
        }

        private void Load()
        {
            state = XDocument.Load(statePath);
            stamp = File.GetLastWriteTimeUtc(statePath);
        }

        private void Save()
        {
            state.Save(statePath);
            stamp = File.GetLastWriteTimeUtc(statePath);
        }

        private void Serve(HttpListener listener, string address)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context, address); }
                catch (Exception ex) { Console.Error.WriteLine(ex); try { context.Response.Abort(); } catch (Exception) { } }
            }
        }

        private void Handle(HttpListenerContext context, string address)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            HttpListenerResponse response = context.Response;
            string reply;
            lock (gate)
            {
                if (File.GetLastWriteTimeUtc(statePath) != stamp) Load();
                XElement controller = state.Root.Elements("controller").First(c => (string)c.Attribute("address") == address);
                if ((string)controller.Attribute("up") == "false")
                {
                    // A controller marked down in the file still accepts connections until the
                    // next Reconcile closes its listener, which the one-second timer triggers. Its
                    // requests are cut off here instead of answered. A real device that is down
                    // would not accept the connection at all.
                    response.Abort();
                    return;
                }
                if (!Authorized(context.Request.Headers["Authorization"], controller))
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"" + (string)controller.Attribute("address") + "\"");
                    response.Close();
                    return;
                }
                if (context.Request.HttpMethod != "POST")
                {
                    response.StatusCode = 405;
                    response.Close();
                    return;
                }
                reply = Reply(controller, body).ToString(SaveOptions.DisableFormatting);
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + reply);
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static bool Authorized(string header, XElement controller)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            string pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())); }
            catch (FormatException) { return false; }
            int colon = pair.IndexOf(':');
            if (colon < 0) return false;
            string user = pair.Substring(0, colon);
            // A "DOMAIN\user" login is checked by its user part unless the state names the domain too.
            string stateUser = (string)controller.Attribute("user");
            if (user != stateUser && user.Contains("\\") && !stateUser.Contains("\\")) user = user.Substring(user.LastIndexOf('\\') + 1);
            return user == stateUser && pair.Substring(colon + 1) == (string)controller.Attribute("password");
        }

        /// <summary>Builds the results element for one request body; a write call saves the state.</summary>
        public XElement Reply(XElement controller, string body)
        {
            var results = new XElement("results");
            XElement request;
            try { request = XElement.Parse(body); }
            catch (Exception ex)
            {
                return Failed(results, "EINVALIDINPUT", "Malformed request: " + ex.Message);
            }
            string api = request.Name.LocalName;
            Api handler;
            if (!Apis.TryGetValue(api, out handler))
            {
                return Failed(results, "EAPINOTFOUND", "Unable to find API: " + api);
            }
            try
            {
                var call = new Call(this, controller, request);
                handler(call, results);
                if (call.Changed) Save();
                results.SetAttributeValue("status", "passed");
                Console.WriteLine("{0} {1}: passed", (string)controller.Attribute("address"), api);
                return results;
            }
            catch (SimFault fault)
            {
                Console.WriteLine("{0} {1}: failed {2}", (string)controller.Attribute("address"), api, fault.Message);
                return Failed(new XElement("results"), fault.Errno, fault.Message);
            }
        }

        private static XElement Failed(XElement results, string errno, string reason)
        {
            results.SetAttributeValue("status", "failed");
            results.SetAttributeValue("reason", reason);
            results.SetAttributeValue("errno", GaldaLor.Ontapi.Filer.ErrnoException.GetErrno(errno));
            return results;
        }

        public XElement Controller(string name)
        {
            return state.Root.Elements("controller").FirstOrDefault(c =>
                (string)c.Attribute("address") == name ||
                string.Equals((string)c.Element("system-info")?.Element("system-name"), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
