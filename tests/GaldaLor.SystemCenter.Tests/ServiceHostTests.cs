/*
 * Each test writes a one-controller FilerSim state, starts the simulator, stores the controller's
 * credentials and starts the service host; Dispose undoes these in reverse order. Client opens a
 * duplex net.tcp channel to one of the host's services, with the shared Callback as its callback
 * object. Progress messages the service sends during a call are collected in Callback.Messages.
 * Tests then assert on the faults returned, the controller state the simulator saved and those
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.Ontapi;
using Xunit;

namespace GaldaLor.SystemCenter.Tests
{
    /// <summary>
    /// The service program's WCF services, started in-process by its own start code on the
    /// endpoints of its config file (linked as this assembly's config), called through WCF clients;
    /// the controller simulator runs 127.0.0.80.
    /// </summary>
    [Collection("StorageSystems.xml")]
    public class ServiceHostTests : IDisposable
    {
        private const string Filer = "127.0.0.80";
        private const string Iqn = "iqn.1991-05.com.example:host1";
        private readonly string statePath = Path.Combine(Path.GetTempPath(), "sc-wcf-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Simulator simulator;
        private readonly SnapMgrServiceHost host = new SnapMgrServiceHost();
        /// <summary>
        /// One callback object serves every client a test opens, so messages from all calls land in
        /// one list.
        /// </summary>
        private readonly Callback callback = new Callback();

        /// <summary>
        /// With UseSynchronizationContext false, callbacks are dispatched on WCF's own threads
        /// rather than through the test thread's context.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false)]
        private class Callback : IGenericEvent
        {
            public readonly List<string> Messages = new List<string>();

            public void GenericMethod(string message)
            {
                // Callbacks arrive on other threads while the test reads the list, so both sides
                // lock it.
                lock (Messages)
                    Messages.Add(message);
            }
        }

        /// <summary>
        /// Setup order is state file and simulator first, then the controller's credentials, then
        /// the services.
        /// </summary>
        public ServiceHostTests()
        {
            File.WriteAllText(statePath, "<filersim><controller address='" + Filer + "' user='root' password='secret'>" +
                "<version>GaldaLor Release 8.1.2 7-Mode: Thu May 10 2026</version><volumes><volume-info><name>vol1</name><state>online</state>" +
                "<size-total>107374182400</size-total><size-used>0</size-used><size-available>107374182400</size-available></volume-info></volumes>" +
                "</controller></filersim>");
            simulator = new Simulator(statePath);
            simulator.Start();
            new StorageSystemsManager().AddStorageSystem(Filer, "root", "secret", ServerProtocol.HTTP);
            host.StartServices();
        }

        public void Dispose()
        {
            host.StopServices();
            new StorageSystemsManager().RemoveStorageSystem(Filer);
            simulator.Dispose();
            File.Delete(statePath);
        }

        /// <summary>
        /// The address must match an endpoint the host opened from the linked config: 8731 for
        /// CloningService and 8732 for ProvisioningService in these tests.
        /// </summary>
        private T Client<T>(int port, string service)
        {
            return new DuplexChannelFactory<T>(new InstanceContext(callback), new NetTcpBinding(SecurityMode.None),
                "net.tcp://127.0.0.1:" + port + "/SnapMgr/" + service).CreateChannel();
        }

        /// <summary>
        /// The LUN is created and mapped on the controller with progress callbacks; the host side
        /// (diskpart) can't run here and comes back as the code's ScFault.
        /// </summary>
        [Fact]
        public void CreateStorage_StorageSideWithCallbacks()
        {
            IScProvisioningService client = Client<IScProvisioningService>(8732, "ProvisioningService");
            ScCreateStorageRequest request = new ScCreateStorageRequest();
            request.LunPath = new ScLunPath(Filer + ":/vol/vol1/lun1");
            request.LunSize = new ScLunSize();
            request.LunSize.SizeStr = "1GB";
            request.Server = Environment.MachineName;
            request.InitiatorList = new List<string> { Iqn };
            request.bSpaceReserved = true;
            FaultException<ScFault> fault = Assert.Throws<FaultException<ScFault>>(() => client.CreateStorage(request));
            Assert.Contains("Create storage failed for " + Filer + ":/vol/vol1/lun1.", fault.Detail.Message);

            // The LUN is on the controller even though the call failed, because the storage steps
            // finished before the host step failed.
            XElement lun = XDocument.Load(statePath).Root.Element("controller").Element("luns").Element("lun-info");
            Assert.Equal("/vol/vol1/lun1", (string)lun.Element("path"));
            Assert.Equal("viaRPC." + Iqn, (string)lun.Element("initiator-groups").Element("initiator-group-info").Element("initiator-group-name"));
            // Callbacks can trail the reply, so the test polls up to 50 times at 100 ms, about 5
            // s, for three messages before comparing the first three in order.
            for (int i = 0; i < 50 && callback.Messages.Count < 3; i++)
                Thread.Sleep(100);
            lock (callback.Messages)
                Assert.Equal(new[] { "Creating LUN /vol/vol1/lun1 on storage system " + Filer + "...", "Mapping LUN to host " + Environment.MachineName + "...",
                    "Rescanning disks on host " + Environment.MachineName + "..." }, callback.Messages.Take(3));
        }

        /// <summary>
        /// A clone request carrying a template (a subclass of ScObject) crosses WCF; the template
        /// read from the VMM stand-in has a dynamic VHD, so the service refuses it as ScFault after
        /// its progress messages.
        /// </summary>
        [Fact]
        public void CreateClone_DynamicTemplateRefusedAsScFault()
        {
            // A per-test copy of the sample VMM state, named by VMM_STATE, keeps whatever the
            // service reads or writes off the shipped sample.
            string vmmPath = Path.Combine(Path.GetTempPath(), "sc-wcf-vmm-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmm-state.sample.xml"), vmmPath);
            Environment.SetEnvironmentVariable("VMM_STATE", vmmPath);
            try
            {
                IScCloningService client = Client<IScCloningService>(8731, "CloningService");
                ScCreateCloneRequest request = new ScCreateCloneRequest { DestinationHost = new ScHost("hv01"), SCVMMHost = new ScHost("vmm01"), NumberofClones = 1 };
                request.AppObjects.Add(new ScTemplate("W2K8-Dynamic"));
                FaultException<ScFault> fault = Assert.Throws<FaultException<ScFault>>(() => client.CreateClone(request));
                // The fault text includes the VHD path read from the VMM state.
                Assert.Contains("not of fixed size \n\\\\hv01\\VMStore\\Templates\\w2k8-dynamic.vhd", fault.Detail.Message);
                // Waits up to about 5 s for up to nine messages, then only requires that the VHD
                // type check was announced.
                for (int i = 0; i < 50 && callback.Messages.Count < 9; i++)
                    Thread.Sleep(100);
                lock (callback.Messages)
                    Assert.Contains("Validating VHD type...", callback.Messages);
            }
            finally
            {
                File.Delete(vmmPath);
            }
        }

        /// <summary>
        /// GetStatus answers with the request's id; a request without a LUN is refused as ScFault,
        /// and the session goes on.
        /// </summary>
        [Fact]
        public void GetStatus_AndRefusedRequestAsScFault()
        {
            IScCloningService cloning = Client<IScCloningService>(8731, "CloningService");
            SmGetStatusRequest status = new SmGetStatusRequest();
            status.Id.Id = "job-7";
            // GetStatus returns the id it was given.
            Assert.Equal("job-7", cloning.GetStatus(status).Id.Id);

            IScProvisioningService provisioning = Client<IScProvisioningService>(8732, "ProvisioningService");
            // An empty request, with no LUN path or size, is refused with this fixed message.
            FaultException<ScFault> fault = Assert.Throws<FaultException<ScFault>>(() => provisioning.CreateStorage(new ScCreateStorageRequest()));
            Assert.Equal("Invalid Input: The create storage request is invalid.", fault.Detail.Message);
            // The provisioning channel still answers after the fault, so a refused request does
            // not end the session.
            Assert.Equal("job-7", provisioning.GetStatus(status).Id.Id);
        }
    }
}
