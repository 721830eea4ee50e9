// Test support for the server libraries' tests (link this file into a test project, with
// ../../stubs/FilerSim/sample-state.xml copied to the output and references to FilerSim and 005):
// FilerSim serving its sample state on the test project's own loopback addresses, an Operations
// Manager stand-in store holding those controllers (with their aggregates and volumes, as discovery
// leaves them) and their credentials saved through 005's CredentialsManager, and the AppWatch event
// log written to files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement;

namespace TestSupport
{
    /// <summary>
    /// Subclass it with addresses of your own (test projects run side by side). The sample's
    /// controllers take the first addresses; each further address is a controller that FilerSim
    /// serves but whose stored password is wrong.
    /// </summary>
    public abstract class ControllerFixture : IDisposable
    {
        public const string Server = "MS1";
        public readonly string[] Addresses;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "controllers-" + Guid.NewGuid().ToString("N"));
        public readonly string StatePath;
        private readonly Simulator simulator;

        protected ControllerFixture(params string[] addresses)
        {
            Addresses = addresses;
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));
            Environment.SetEnvironmentVariable("OPSMGR_STORE", Path.Combine(Dir, "store.xml"));

            XDocument state = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.xml"));
            int sampled = state.Root.Elements("controller").Count();
            for (int i = sampled; i < addresses.Length; i++)
            {
                state.Root.Add(new XElement("controller", new XAttribute("user", "root"), new XAttribute("password", "secret"),
                    new XElement("system-info", new XElement("system-name", "filer" + (i + 1)))));
            }
            List<XElement> controllers = state.Root.Elements("controller").ToList();
            for (int i = 0; i < controllers.Count; i++) controllers[i].SetAttributeValue("address", addresses[i]);
            StatePath = Path.Combine(Dir, "state.xml");
            state.Save(StatePath);
            simulator = new Simulator(StatePath);
            simulator.Start();

            new XDocument(new XElement("store", new XAttribute("name", "GaldaLor"),
                new XAttribute("managementPacks", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.ManagementPack.xml")),
                new XElement("managementServer", new XAttribute("name", Server)),
                controllers.Select(c => StoreObject("DataONTAP.Controller", "ipAddress", (string)c.Attribute("address"), SystemName(c))),
                state.Descendants("aggr-info").Select(a => StoreObject("DataONTAP.Controller.Storage.Aggregate", "uuid", (string)a.Element("uuid"), (string)a.Element("name"))),
                state.Descendants("volume-info").Select(v => StoreObject("DataONTAP.Controller.Storage.Volume", "uuid", (string)v.Element("uuid"), (string)v.Element("name")))))
                .Save(Path.Combine(Dir, "store.xml"));
            ManagementGroup mg = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(Server);
            new CredentialsManager().SaveCredentials(mg, controllers.Select((c, i) => new { c, i }).ToDictionary(
                x => (string)x.c.Attribute("address"),
                x => new FilerCreds(SystemName(x.c), "root", x.i < sampled ? "secret" : "wrong", "", false)));
        }

        private static string SystemName(XElement controller)
        {
            return (string)controller.Descendants("system-name").First();
        }

        private static XElement StoreObject(string className, string key, string value, string name)
        {
            return new XElement("object", new XAttribute("class", className),
                new XElement("property", new XAttribute("name", key), value),
                new XElement("property", new XAttribute("name", "name"), name));
        }

        /// <summary>Runs a job and returns the AppWatch entries it wrote.</summary>
        public List<EventLogEntry> Events(Action job)
        {
            int before = EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Count : 0;
            job();
            return EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Cast<EventLogEntry>().Skip(before).ToList() : new List<EventLogEntry>();
        }

        /// <summary>Changes the simulated controllers' state file (FilerSim watches it).</summary>
        public void ChangeState(Action<XDocument> change)
        {
            XDocument state = XDocument.Load(StatePath);
            change(state);
            state.Save(StatePath);
            System.Threading.Thread.Sleep(1500);
        }

        public void Dispose()
        {
            simulator.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
