/*
 * Drives the template clone engine against a running controller simulator and a VMM state file. It
 * checks validation messages, LUN sizing, VM creation and clone operations. The constructor writes
 * a simulator state with two controllers and starts the simulator. It then copies the sample VMM
 * state to a temporary file named by VMM_STATE and registers both controllers as storage systems;
 * Dispose undoes each of these steps. Assertions read the simulator state file or the VMM file
 * directly, so they see what the engine changed. Private engine methods are reached by reflection
 * through a small subclass that injects the clone request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.Ontapi;
using Microsoft.VirtualManager.Remoting;
using Xunit;

namespace GaldaLor.SystemCenter.Tests
{
    /// <summary>
    /// New-Clone: the checks, the destination LUN and the clone operations on the controller
    /// simulator (127.0.0.70 passes every check; 127.0.0.71 runs 7.2.5 on a FAS270, its flex_clone
    /// licence has no code and its LUN is of type windows), the VMs in the VMM stand-in's state.
    /// </summary>
    [Collection("StorageSystems.xml")]
    public class CloneTests : IDisposable
    {
        private const string Good = "127.0.0.70", Bad = "127.0.0.71";
        /// <summary>
        /// Both paths carry a GUID, so separate instances never share simulator or VMM state.
        /// </summary>
        private readonly string statePath = Path.Combine(Path.GetTempPath(), "sc-clone-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string vmmPath = Path.Combine(Path.GetTempPath(), "sc-vmm-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Simulator simulator;

        public CloneTests()
        {
            File.WriteAllText(statePath, "<filersim>" + Controller(Good, "8.1.2 7-Mode", "FAS3240", "<code>EEEEEEE</code>", "hyper_v") +
                Controller(Bad, "7.2.5", "FAS270", "", "windows") + "</filersim>");
            // The simulator gets the same path that Lun reads, so LUNs it creates or resizes are
            // visible to the assertions.
            simulator = new Simulator(statePath);
            simulator.Start();
            // The sample is copied rather than used in place, because CreateVMs adds VMs to this
            // file and each run must start from the sample.
            File.Copy(Path.Combine(Root(), "stubs/VirtualMachineManager/vmm-state.sample.xml"), vmmPath);
            // This variable is process-wide, as are the storage system registrations. The
            // Collection attribute makes xUnit run this class one test at a time with other
            // classes of that collection, so neither is changed under another test.
            Environment.SetEnvironmentVariable("VMM_STATE", vmmPath);
            StorageSystemsManager manager = new StorageSystemsManager();
            // Registration uses the user and password that the simulated controllers are written
            // with, over plain HTTP.
            manager.AddStorageSystem(Good, "root", "secret", ServerProtocol.HTTP);
            manager.AddStorageSystem(Bad, "root", "secret", ServerProtocol.HTTP);
        }

        public void Dispose()
        {
            // Removal mirrors the constructor's registrations, so later classes in the collection
            // see neither controller.
            StorageSystemsManager manager = new StorageSystemsManager();
            manager.RemoveStorageSystem(Good);
            manager.RemoveStorageSystem(Bad);
            simulator.Dispose();
            File.Delete(statePath);
            File.Delete(vmmPath);
        }

        private static string Controller(string address, string version, string model, string code, string osType)
        {
            // The volume UUID ends with the address's last character, so the two controllers get
            // different UUIDs, one ending in 0 and the other in 1. Each controller holds lun0,
            // whose OS type comes from osType, and lun0_c, which is always hyper_v. Both LUNs are
            // 4294967296 bytes, online, unmapped and without space reservation.
            return "<controller address='" + address + "' user='root' password='secret'><version>GaldaLor Release " + version + ": Thu May 10 2026</version>" +
                "<system-info><system-name>f" + address + "</system-name><system-id>1</system-id><system-model>" + model + "</system-model></system-info>" +
                "<licenses><license-info><service>flex_clone</service>" + code + "</license-info></licenses>" +
                "<volumes><volume-info><name>vol1</name><uuid>b0000001-0000-0000-0000-00000000000" + address.Last() + "</uuid><state>online</state>" +
                "<size-total>107374182400</size-total><size-used>0</size-used><size-available>107374182400</size-available></volume-info></volumes>" +
                "<luns><lun-info><path>/vol/vol1/lun0</path><multiprotocol-type>" + osType + "</multiprotocol-type><size>4294967296</size>" +
                "<online>true</online><mapped>false</mapped><is-space-reservation-enabled>false</is-space-reservation-enabled></lun-info>" +
                "<lun-info><path>/vol/vol1/lun0_c</path><multiprotocol-type>hyper_v</multiprotocol-type><size>4294967296</size>" +
                "<online>true</online><mapped>false</mapped><is-space-reservation-enabled>false</is-space-reservation-enabled></lun-info></luns></controller>";
        }

        private static string Root()
        {
            // Walks up from the test binaries until it finds a directory holding the solution
            // file; the loop has no other stop, so the run must sit below that directory.
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "GaldaLor.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        private XElement Lun(string address, string path)
        {
            // The file is reloaded on every call to see the simulator's latest writes. Single
            // requires exactly one controller with the address, while SingleOrDefault returns null
            // for a LUN path that is absent.
            return XDocument.Load(statePath).Root.Elements("controller").Single(c => (string)c.Attribute("address") == address)
                .Element("luns").Elements().SingleOrDefault(l => (string)l.Element("path") == path);
        }

        private static ScVHD Vhd(string filer)
        {
            // The VHD sits on lun0 of the given controller, so any check that follows its LUN
            // reaches that controller's model, version, licence and OS type.
            ScVHD vhd = new ScVHD("w2k8-fixed.vhd", "VHD", @"M:\VMStore\Templates\w2k8-fixed.vhd", new ScLunPath(filer + ":/vol/vol1/lun0"));
            vhd.VHDType = VHDType.FixedSize;
            // This is 1 GiB, and the figure feeds the sizes expected in
            // CloneLun_IsSizedForTheClones.
            vhd.VHDSize = 1073741824;
            vhd.Host = "hv01";
            return vhd;
        }

        private class Engine : TemplateCloneEngine
        {
            /// <summary>
            /// Setting the engine's request field directly lets private methods run without going
            /// through Clone.
            /// </summary>
            public Engine(ScCreateCloneRequest request) { m_TemplateCloneRequest = request; }
        }

        private static ScCreateCloneRequest Request(string baseName, bool sameLun)
        {
            // The request asks for two clones on hv02, managed through vmm01; hv02 is the host
            // that the name check and CreateVMs look at.
            ScCreateCloneRequest request = new ScCreateCloneRequest { SCVMMHost = new ScHost("vmm01"), DestinationHost = new ScHost("hv02"), NumberofClones = 2 };
            // Options are stored as strings keyed by tag and type, so the boolean is written as
            // "true" or "false".
            request.Data[ScCloneOptionsTags._clone_base_name, Types._str] = baseName;
            request.Data[ScCloneOptionsTags._clone_in_same_lun, Types._str] = sameLun ? "true" : "false";
            request.Template = new ScTemplate("W2K8-Fixed");
            // Loads the named template from the VMM state under the server name.
            request.Template.Initialize("vmm01");
            return request;
        }

        /// <summary>
        /// In PowerShell: no SCVMM console (registry) stops New-Clone; with it, a dynamic VHD is
        /// refused, and a fixed one goes on to the share lookup on the host (Windows).
        /// </summary>
        [Fact]
        public void NewClone_InPowerShell()
        {
            // This is a temporary registry tree. The key directory exists but holds no values, so
            // the first New-Clone finds no console install.
            string registry = Path.Combine(Path.GetTempPath(), "sc-registry-" + Guid.NewGuid().ToString("N"));
            string key = Path.Combine(registry, "LocalMachine/software/microsoft/microsoft system center virtual machine manager administrator console/setup");
            Directory.CreateDirectory(key);
            try
            {
                // One PowerShell session runs New-Clone three times and catches each failure as
                // text prefixed "refused: ". Between the first and second calls the script writes
                // an InstallPath value under the key. The second and third calls therefore pass
                // the console check and differ only in their template.
                string output = Pwsh.Run("$env:VMM_STATE = '" + vmmPath + "'\n$env:MONO_REGISTRY_PATH = '" + registry + "'\n" +
                    "try { New-Clone -VMMServer vmm01 -Template W2K8-Fixed -BaseVMName vm -NumberofClones 2 -Server hv01 } catch { 'refused: ' + $_ }\n" +
                    "Set-Content -Path '" + key + "/values.xml' -Value '<values><value name=\"InstallPath\" type=\"string\">/opt/vmm/</value></values>'\n" +
                    "try { New-Clone -VMMServer vmm01 -Template W2K8-Dynamic -BaseVMName vm -NumberofClones 2 -Server hv01 } catch { 'refused: ' + $_ }\n" +
                    "try { New-Clone -VMMServer vmm01 -Template W2K8-Fixed -BaseVMName vm -NumberofClones 2 -Server hv01 } catch { 'refused: ' + $_ }\n");
                Assert.Contains("refused: SCVMM Administrator console not installed on the local host", output);
                // The refusal names the dynamic template's VHD by its UNC path on hv01.
                Assert.Contains("ValidateVHDType failed reason Validate VHD Type found that following VHDs are not of fixed size \n\\\\hv01\\VMStore\\Templates\\w2k8-dynamic.vhd", output);
                // The fixed template gets as far as this engine step, whose name appears in the
                // output.
                Assert.Contains("TemplateCloneEngine::ProcessTemplateSharedPaths", output);
            }
            finally
            {
                // The recursive delete also removes the values file that the script wrote.
                Directory.Delete(registry, true);
            }
        }

        /// <summary>
        /// Each controller check refuses the bad controller with its message and passes the good one;
        /// the VM name check refuses a base name that starts an existing VM's name on the host.
        /// </summary>
        [Theory]
        [InlineData("ValidateFilerModel", "following storage system models are not supported \nFAS270")]
        [InlineData("ValidateOntapVersion", "following version(s) not to be supported")]
        [InlineData("ValidateLunOSType", "ValidateLunOSType received Lun OsType windows")]
        [InlineData("ValidateFlexcloneLicense", "not licensed for flexclone \n" + Bad)]
        [InlineData("IsVMCloneNameUnique", "VMs with the specified VM base name - SQL exist on the host hv02")]
        public void Checks_RefuseWithTheCodesMessage(string check, string message)
        {
            // The checks are private instance methods, so each is found by name through
            // reflection.
            MethodInfo method = typeof(TemplateCloneEngine).GetMethod(check, BindingFlags.NonPublic | BindingFlags.Instance);
            // args holds the base name first and then the method's parameters. Invoke writes
            // out-parameter values back into the array it receives, so run copies the last one,
            // the message, into args for the caller to read.
            Func<object[], bool> run = args =>
            {
                object[] parameters = args.Skip(1).ToArray();
                bool passed = (bool)method.Invoke(new Engine(Request((string)args[0], true)), parameters);
                args[args.Length - 1] = parameters.Last();
                return passed;
            };
            object[] good, bad;
            if (check == "IsVMCloneNameUnique")
            {
                // The name check takes only the out message, while the other checks take a VHD
                // list and then the message.
                good = new object[] { "vm", null };
                bad = new object[] { "SQL", null };
            }
            else
            {
                good = new object[] { "vm", new List<ScVHD> { Vhd(Good) }, null };
                bad = new object[] { "vm", new List<ScVHD> { Vhd(Bad) }, null };
            }
            // The good case's message is used as the assertion text if that case is refused.
            Assert.True(run(good), (string)good.Last());
            Assert.False(run(bad));
            // The bad message is read from the array after run copied it back.
            Assert.Contains(message, (string)bad.Last());
        }

        /// <summary>
        /// The first clone's LUN: 2 x VHD + 15 % + template memory, times the number of clones
        /// when they share it; thin. The host side (mapping, mounting) then fails here.
        /// </summary>
        [Theory]
        [InlineData(true, (2147483648L + 161061273 + 536870912) * 2)]
        [InlineData(false, 2147483648L + 161061273 + 536870912)]
        public void CloneLun_IsSizedForTheClones(bool sameLun, long size)
        {
            // Worked numbers: a 1073741824-byte VHD gives 2147483648 for twice its size, plus
            // 161061273 for 15 % of it (161061273.6 truncated), plus 536870912, which totals
            // 2845415833. When the two clones share the LUN, the total doubles to 5690831666.
            ScCreateCloneRequest request = Request("vm", sameLun);
            request.AppObjects = new List<ScObject> { Vhd(Good) };
            // Clone is expected to throw once it reaches the host side, but by then the LUN
            // already exists on the controller.
            Assert.ThrowsAny<Exception>(() => new VHDCloneEngine().Clone(request));
            // The first clone LUN is named after its source with _clone_1 appended.
            XElement lun = Lun(Good, "/vol/vol1/lun0_clone_1");
            Assert.Equal(size, (long)lun.Element("size"));
            // Space reservation is disabled, which is what makes the LUN thin.
            Assert.Equal("false", (string)lun.Element("is-space-reservation-enabled"));
        }

        /// <summary>
        /// The last step of the clone job: each group of cloned disks is moved into the job group
        /// and a VM is created from the template on the destination host in the VMM state.
        /// </summary>
        [Fact]
        public void CreateVMs_CreatesOneVMPerClone()
        {
            ScCreateCloneRequest request = Request("vm", true);
            ScVHD source = Vhd(Good);
            source.VHDBusType = VHDBusType.IDE;
            List<ScVHD> clones = new List<ScVHD>();
            foreach (string name in new[] { "w2k8-fixed_clone.vhd", "w2k8-fixed_1.vhd" })
            {
                // Each copy is then given its own file name in the same template folder.
                ScVHD clone = source.Clone() as ScVHD;
                clone.VHDPath = @"M:\VMStore\Templates\" + name;
                clones.Add(clone);
            }
            ScCreateCloneResponse response = new ScCreateCloneResponse();
            // The arguments are, in order: the response to fill, the source disks, the cloned
            // disks, the template, the VMM host and the destination host, followed by Guid.Empty
            // and false.
            typeof(TemplateCloneEngine).GetMethod("CreateVMs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Engine(request),
                new object[] { response, new List<ScVHD> { source }, clones, request.Template, request.SCVMMHost, request.DestinationHost, Guid.Empty, false });

            Assert.Equal("2 clones completed successfully", response.CloneStatus);
            // Only VMs on hv02 whose names start with "vm-" are kept, so the sample file's own VMs
            // are ignored.
            XElement[] vms = XDocument.Load(vmmPath).Descendants("VirtualMachine").Where(v => (string)v.Attribute("Host") == "hv02" && ((string)v.Attribute("Name")).StartsWith("vm-")).ToArray();
            // Each name is the base name, a hyphen and a zero-based index, one per clone; two
            // clones give vm-0 and vm-1.
            Assert.Equal(new[] { "vm-0", "vm-1" }, vms.Select(v => (string)v.Attribute("Name")));
            // Each VM's disk location is the path of the clone with the same index.
            Assert.Equal(clones.Select(c => c.VHDPath), vms.Select(v => (string)v.Element("VirtualHardDisk").Attribute("Location")));
        }

        /// <summary>
        /// A clone task whose map holds two source LUNs clones each to a LUN named after its own.
        /// </summary>
        [Fact]
        public void CloneTask_ClonesEachSourceLunToALunOfItsOwn()
        {
            OntapStorageManager manager = new OntapStorageManager(Good);
            Dictionary<ScLunPath, List<ScVHD>> vhdsBySourceLun = new Dictionary<ScLunPath, List<ScVHD>>();
            foreach (string source in new[] { "/vol/vol1/lun0", "/vol/vol1/lun0_c" })
            {
                // Creates the _clone_1 LUNs that the map points to, so the task starts from
                // existing destinations.
                manager.SCCloneStart(new ScCloneStartRequest { SrcPath = source, DestPath = source + "_clone_1" });
                vhdsBySourceLun.Add(new ScLunPath(Good + ":" + source + "_clone_1"), new List<ScVHD> { Vhd(Good) });
            }
            // The map is passed by ref, and both of its entries are on the good controller.
            ScCloneTask task = new ScCloneTask(false, ref vhdsBySourceLun, new List<ScObject>(), 1, 2, new Dictionary<ScLunPath, string>(), "/vol/vol1/lun0_c_clone");

            Assert.Equal(ScStatus.ScStatusSuccess, task.Execute());
            // Each source yields a _clone_2 LUN named after its own source, in the map's order.
            Assert.Equal(new[] { "/vol/vol1/lun0_clone_2", "/vol/vol1/lun0_c_clone_2" }, task.CloneTaskResponse.dicVHDsbyDestinationLUN.Keys.Select(l => l.LunPath));
            // The new LUN is present in the simulator state file, not only in the task's response.
            Assert.NotNull(Lun(Good, "/vol/vol1/lun0_clone_2"));
        }

        /// <summary>
        /// "clone start" at advanced privilege as the engine issues it, its ID read from the
        /// output, the operation listed until cleared; output without success gives no ID.
        /// </summary>
        [Fact]
        public void CloneStart_ListStatusAndClear()
        {
            OntapStorageManager manager = new OntapStorageManager(Good);
            ScSystemCliRequest start = new ScSystemCliRequest();
            // This is the argument array the engine issues for clone start, with two -r ranges.
            start.ArgsArr = new[] { "clone", "start", "/vol/vol1/lun0", "/vol/vol1/lun0_c", "-r", "0:0:8", "2048:8:8" };
            VHDCloneEngine engine = new VHDCloneEngine();
            // The clone ID is parsed out of the CLI output text.
            string id = engine.ParseSystemCliOutputForCloneId(manager.SCSystemCli(start).Output);
            Assert.Equal("1", id);
            // Output that does not report success yields an empty string rather than null or an
            // exception.
            Assert.Equal("", engine.ParseSystemCliOutputForCloneId("clone start: LUN /vol/vol1/lunX does not exist\n"));

            // Single also confirms that exactly one operation is listed after one start.
            SCOpInfo op = manager.SCCloneListStatus(new ScCloneListStatusRequest()).OpInfoList.Single();
            Assert.Equal(1, op.cloneIdInfo.iCloneOpId);
            Assert.Equal("completed", op.szCloneState);
            Assert.Equal(16, op.iBlocksCopied);

            ScCloneClearRequest clear = new ScCloneClearRequest();
            // Clearing needs both the operation ID and the volume UUID, which are copied from the
            // listed operation.
            clear.CloneIdInfo.iCloneOpId = op.cloneIdInfo.iCloneOpId;
            clear.CloneIdInfo.szVolumeUuid = op.cloneIdInfo.szVolumeUuid;
            Assert.Equal("passed", manager.SCCloneClear(clear).APIStatus.szStatus);
            // Once cleared, the operation no longer appears in the status list.
            Assert.Empty(manager.SCCloneListStatus(new ScCloneListStatusRequest()).OpInfoList);
        }
    }
}
