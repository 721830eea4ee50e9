// The product's VM creation task (CreateVMTask): creates one
// VM from the template on the host, its disks being the cloned VHDs that TemplateCloneEngine
// moved into the job group, and signals the engine when done. Pattern: ScCloneTask.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Hosting.VirtualMachineManagement.DataContracts;
using Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation;

namespace GaldaLor.SystemCenter
{
    public class CreateVMTask
    {
        protected VirtualMachineManagementService m_scvmm;
        protected object m_vmLock;
        protected ScCreateCloneResponse m_response;
        protected HostInfo m_vmHostInfo;
        protected List<ScVHD> m_lstClonedVHDs;
        protected ScTemplate m_template;
        protected ScHost m_vmHost;
        protected string m_strVMName;
        protected Guid m_jobGuid;
        protected bool m_bStartVM;
        protected ManualResetEvent m_doneEvent;

        public ScException scException = null;
        public ScStatus status = ScStatus.Pending;

        // lstSourceVHDs, scvmmHost and bBindVHD are taken as the engine passes them: the VM's disks
        // are the ones the engine moved into the job group.
        public CreateVMTask(VirtualMachineManagementService scvmm, object vmLock, ScCreateCloneResponse response,
            HostInfo vmHostInfo, List<ScVHD> lstSourceVHDs, List<ScVHD> lstClonedVHDs, ScTemplate template,
            ScHost scvmmHost, ScHost vmHost, string vmName, Guid jobGuid, bool bStartVM, bool bBindVHD,
            ManualResetEvent doneEvent)
        {
            m_scvmm = scvmm;
            m_vmLock = vmLock;
            m_response = response;
            m_vmHostInfo = vmHostInfo;
            m_lstClonedVHDs = lstClonedVHDs;
            m_template = template;
            m_vmHost = vmHost;
            m_strVMName = vmName;
            m_jobGuid = jobGuid;
            m_bStartVM = bStartVM;
            m_doneEvent = doneEvent;
        }

        public string VMName
        {
            get { return m_strVMName; }
        }

        public bool IsFailed { get; protected set; }

        public string GetDescription()
        {
            return string.Format("VM '{0}' on host '{1}' from template '{2}'", m_strVMName, m_vmHost.Name, m_template.Name);
        }

        /// <summary>
        /// WaitCallback: state is the task's number.
        /// </summary>
        public void Execute(object state)
        {
            LogManager.Log("CreateVMTask::Execute-Enter " + m_strVMName);
            try
            {
                status = ScStatus.Running;
                VirtualMachineInfo vm;
                // one VM at a time per job group: the group's disks are taken in order
                lock (m_vmLock)
                {
                    vm = m_scvmm.CreateVirtualMachine(m_strVMName, m_template.Template, m_vmHostInfo, m_jobGuid, m_bStartVM);
                }
                ScVMClone clone = new ScVMClone();
                clone.Name = vm.Name;
                clone.Host = m_vmHost.Name;
                clone.Status = m_bStartVM ? "Running" : "Stopped";
                if (m_lstClonedVHDs.Count > 0 && m_lstClonedVHDs[0].LUNPath != null)
                    clone.LUNPath = m_lstClonedVHDs[0].LUNPath.FilerName + ":" + m_lstClonedVHDs[0].LUNPath.LunPath;
                lock (m_response)
                {
                    m_response.VMClones.Add(clone);
                }
                status = ScStatus.SUCCESS;
                LogManager.NotifyEvent("Virtual machine " + m_strVMName + " created");
            }
            catch (Exception ex)
            {
                IsFailed = true;
                status = ScStatus.ScStatusFailed;
                scException = new ScException(ex, "Failed to create the virtual machine " + m_strVMName + ".");
                LogManager.Log("CreateVMTask::Execute failed", ex);
            }
            finally
            {
                m_doneEvent.Set();
                LogManager.Log("CreateVMTask::Execute-Exit " + m_strVMName);
            }
        }
    }
}
