using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GaldaLor.OM.Server.Monitoring.Tests;

namespace GaldaLor.OM.Storage.Tasks.Tests
{
    /// <summary>
    /// The monitoring tests' fixture on addresses of its own (test assemblies run side by side),
    /// with the store reachable as "localhost" (the tasks' server) and the controllers' names (the
    /// SnapMirror recovery finds the destination controller by name).
    /// </summary>
    public sealed class TasksFixture : IDisposable
    {
        public readonly MonitoringFixture Fx;

        public TasksFixture()
        {
            for (int i = 0; i < MonitoringFixture.Addresses.Length; i++) MonitoringFixture.Addresses[i] = "127.0.4." + (i + 1);
            Fx = new MonitoringFixture();
            string storePath = Path.Combine(Fx.Dir, "store.xml");
            XDocument store = XDocument.Load(storePath);
            store.Root.Element("managementServer").AddAfterSelf(new XElement("managementServer", new XAttribute("name", "localhost")));
            foreach (XElement controller in store.Root.Elements("object").Where(o => (string)o.Attribute("class") == "DataONTAP.Controller"))
            {
                int i = Array.IndexOf(MonitoringFixture.Addresses, controller.Elements("property").First(p => (string)p.Attribute("name") == "ipAddress").Value);
                controller.Add(new XElement("property", new XAttribute("name", "name"), "filer" + (i + 1)));
            }
            store.Save(storePath);
        }

        public string Address(int controller) { return MonitoringFixture.Addresses[controller - 1]; }

        public void Dispose() { Fx.Dispose(); }
    }
}
