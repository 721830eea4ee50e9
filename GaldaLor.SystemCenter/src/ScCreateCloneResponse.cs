/*
 * Defines the response of a clone deployment and the types it carries. ScCreateCloneResponse
 * collects cloned objects, per-VM and per-VHD result records and a status string. ScVMClone and
 * ScVHDClone are plain records whose protected fields are the serialized data members. ScTemplate
 * looks up a named template on an SCVMM host through VirtualMachineManagementService. Its
 * Initialize method stores the matching TemplateInfo, and GetVHDs turns that template's disk
 * drives into ScVHD objects. Both lookups compare names case-insensitively and pass any exception
 * to ScExceptionHandler.ProcessScError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Response from the cloning deployment.
    /// </summary>
    /// <remarks>
    /// All the _objects_ are reported as part of this response. 
    /// </remarks>
    [DataContract]
    [KnownType(typeof(ScTemplate))]
    [KnownType(typeof(ScVHD))]
    public class ScCreateCloneResponse : ScResponse
    {
        /// <summary>
        /// The three lists start empty, so a builder can call Add without first checking for null.
        /// </summary>
        protected List<ScObject> m_ClonedObjects = new List<ScObject>();
        protected List<ScVMClone> m_VMClones = new List<ScVMClone>();
        protected List<ScVHDClone> m_VHDClones = new List<ScVHDClone>();
        /// <summary>
        /// CloneStatus is an empty string until a caller sets it.
        /// </summary>
        protected string m_strCloneStatus = string.Empty;
 
        public ScCreateCloneResponse()
        {

        }

        [DataMember]
        public List<ScObject> ClonedObjects
        {
            get
            {
                return m_ClonedObjects;
            }

            set
            {
                m_ClonedObjects = value;
            }
        }

        /// <summary>
        /// Gets or sets the virtual machine clones.
        /// </summary>
        /// <value>The VM clones.</value>
        [DataMember]
        public List<ScVMClone> VMClones
        {
            get { return m_VMClones; }
            set { m_VMClones = value; }
        }
        /// <summary>
        /// Gets or sets the VHD clones.
        /// </summary>
        /// <value>The VHD clones.</value>
        [DataMember]
        public List<ScVHDClone> VHDClones
        {
            get { return m_VHDClones; }
            set { m_VHDClones = value; }
        }

        [DataMember]
        public string CloneStatus
        {
            get { return m_strCloneStatus; }
            set { m_strCloneStatus = value; }
        }
    }

    /// <summary>
    /// ScVMClone
    /// </summary>
    [DataContract]
    public class ScVMClone
    {
        /// <summary>
        /// The protected fields carry DataMember, not the properties, so the serialized member
        /// names are the field names such as m_strLUNPath.
        /// </summary>
        [DataMember]
        protected string m_strLUNPath=String.Empty;
        [DataMember]
        protected string m_strMountpoint=String.Empty;
        /// <summary>
        /// Type has no setter, so it stays "VM" unless deserialization or Clone writes the field
        /// directly.
        /// </summary>
        [DataMember]
        protected string m_strType = "VM";
        [DataMember]
        protected string m_strName=String.Empty;
        [DataMember]
        protected string m_strHost = String.Empty;
        [DataMember]
        protected string m_strStatus = string.Empty;

        /// <summary>
        /// The SCVMM error code and description default to empty strings, so an empty code means no
        /// code was reported.
        /// </summary>
        [DataMember]
        protected string m_szScvmmErrorCode = string.Empty;

        [DataMember]
        protected string m_strScvmmErrorDescription = string.Empty;

        public ScVMClone() { }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public string LUNPath
        {
            get { return m_strLUNPath; }
            set { m_strLUNPath = value; }
        }

        public string Mountpoint
        {
            get { return m_strMountpoint; }
            set { m_strMountpoint = value; }
        }

        public string Type
        {
            get { return m_strType; }
        }

        public string Host
        {
            get { return m_strHost; }
            set { m_strHost = value; }
        }

        public string Status
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }

        public string SCVMMErrorCode
        {
            get { return m_szScvmmErrorCode; }
            set {m_szScvmmErrorCode = value;}
        }

        public string SCVMMErrorDescription
        {
            get { return m_strScvmmErrorDescription; }
            set { m_strScvmmErrorDescription = value; }
        }

        /// <summary>
        /// Copies each field one by one. Because strings are immutable, the copy is fully
        /// independent of the source.
        /// </summary>
        public object Clone()
        {
            ScVMClone clone = new ScVMClone();
            clone.m_strLUNPath = m_strLUNPath;
            clone.m_strMountpoint = m_strMountpoint;
            clone.m_strHost = m_strHost;
            clone.m_strName = m_strName;
            clone.m_strType = m_strType;
            clone.m_strStatus = m_strStatus;
            clone.m_szScvmmErrorCode = m_szScvmmErrorCode;
            clone.m_strScvmmErrorDescription = m_strScvmmErrorDescription;
            return clone;
        }
    }

    /// <summary>
    /// Result record for one cloned VHD. It has no status or error fields and no copy method.
    /// </summary>
    [DataContract]
    public class ScVHDClone
    {
        [DataMember]
        protected long m_lVHDSize;
        [DataMember]
        protected string m_strLUNPath=String.Empty;
        [DataMember]
        protected string m_VHDPath=String.Empty;
        /// <summary>
        /// Type has no setter, so it stays "VHD" unless a serializer writes the field.
        /// </summary>
        [DataMember]
        protected string m_strType = "VHD";
        [DataMember]
        protected string m_strHost = String.Empty;

        public ScVHDClone() { }

        public string VHDPath
        {
            get { return m_VHDPath; }
            set { m_VHDPath = value; }
        }

        public string LUNPath
        {
            get { return m_strLUNPath; }
            set { m_strLUNPath = value; }
        }

        public string Type
        {
            get { return m_strType; }
        }

        public string Host
        {
            get { return m_strHost; }
            set { m_strHost = value; }
        }

        public long VHDSize
        {
            get { return m_lVHDSize; }
            set { m_lVHDSize = value; }
        }
    }

    /// <summary>
    /// ScTemplate
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScTemplate : ScObject
    {
        /// <summary>
        /// XmlIgnore keeps this field out of XmlSerializer output, but DataMember still includes it
        /// in data contract serialization.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        protected Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo m_TemplateInfo;

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        protected string m_strTemplatePath=String.Empty;

        /// <summary>
        /// Constructor
        /// <param name="name">The name</param>
        /// </summary>
        public ScTemplate(string name)
            : base(name, ApplicationTypeConstants.TEMPLATE)
        {

        }

        /// <summary>
        /// Sets the inherited type field directly, so it gets the same type tag as the named
        /// constructor, which passes TEMPLATE to the base.
        /// </summary>
        public ScTemplate()
        {
           m_strType = ApplicationTypeConstants.TEMPLATE;
        }

        /// <summary>
        /// Initializes the ScTemplate with the SCVMM host it belongs to.
        ///
        /// It requires the name to be initialized before hand.
        /// </summary>
        /// <param name="templateHost">The SCVMM host holding the template.</param>
        public bool Initialize(string templateHost)
        {
            // Host is assigned before the try block, so it stays set even when the lookup fails;
            // GetVHDs later reads it.
            Host = templateHost;
            bool bRes = false;

            LogManager.Log(string.Format("ScTemplate::Initialize-Enter called with host = {0}", Host));

            try
            {
                LogManager.NotifyEvent("Querying template information from the SCVMM host");

                Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation.VirtualMachineManagementService virtualMachineManagementService = new Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation.VirtualMachineManagementService(Host);


                List<Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo> lstTemplates = virtualMachineManagementService.GetTemplates();


                foreach (Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo ti in lstTemplates)
                {
                    // Lowercasing both sides makes the match case-insensitive, so a template named
                    // "WebBase" is found for Name "webbase". The first match wins. A null Name
                    // throws here and ends up in the catch block.
                    if (ti.Name.ToLower() == Name.ToLower())
                    {
                        // When nothing matches, m_TemplateInfo is not cleared, so any earlier
                        // value stays and the method returns false.
                        m_TemplateInfo = ti;
                        bRes = true;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // After ProcessScError returns, the method goes on to return the current bRes,
                // which is false unless a match was already stored.
                ScExceptionHandler.ProcessScError("An error occured while initializing the ScTemplate.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while initializing the ScTemplate.");
            }
            finally
            {
                LogManager.NotifyEvent("Template information query completed");
                LogManager.Log("ScTemplate::Initialize-Exit");
            }

            return bRes;
        }

        /// <summary>
        /// Returns the list of _VHD_ objects that make up the template object.
        /// </summary>
        /// <returns>A list of the _VHD_ objects of the _template_.</returns>
        public List<ScVHD> GetVHDs()
        {
            LogManager.Log(string.Format("ScTemplate::Initialize-Enter called with templateName = {0}", Host));

            List<ScVHD> retLst = new List<ScVHD>();

            try
            {
                LogManager.NotifyEvent("Querying VHD information from the SCVMM host");

                // Queries the host again instead of reusing m_TemplateInfo, so this works without
                // Initialize as long as Host and Name are set.
                Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation.VirtualMachineManagementService virtualMachineManagementService = new Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation.VirtualMachineManagementService(Host);


                List<Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo> lstTemplates = virtualMachineManagementService.GetTemplates();
                Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo templateInfo = null;

                foreach (Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo ti in lstTemplates)
                {
                    if (ti.Name.ToLower() == Name.ToLower())
                    {
                        templateInfo = ti;
                        break;
                    }
                }

                // An unknown template, or one whose VirtualHardDisks is null, gives an empty list,
                // and the disk-drive query is never made.
                if (templateInfo == null || templateInfo.VirtualHardDisks == null)
                    return retLst;

                List<Microsoft.SystemCenter.VirtualMachineManager.VirtualDiskDrive> vhds = virtualMachineManagementService.GetVirtualDiskDrivesByTemplate(templateInfo);

                foreach (Microsoft.SystemCenter.VirtualMachineManager.VirtualDiskDrive vhd in vhds)
                {
                    // Each ScVHD takes the disk's name, the VHD type constant and its location,
                    // then copies bus, LUN, bus type, size and VHD type from the drive. Its Id is
                    // the disk ID in string form.
                    ScVHD ret = new ScVHD(vhd.VirtualHardDisk.Name, ApplicationTypeConstants.VHD, vhd.VirtualHardDisk.Location, null);
                    ret.Bus = vhd.Bus;
                    ret.Id = vhd.VirtualHardDisk.ID.ToString();
                    ret.LUN = vhd.LUN;
                    ret.VHDBusType = vhd.BusType;
                    ret.VHDSize = vhd.VirtualHardDisk.Size;
                    ret.VHDType = vhd.VirtualHardDisk.VHDType;
                    retLst.Add(ret);
                }
                // The list keeps the order in which GetVirtualDiskDrivesByTemplate returned the
                // drives.
                return retLst;
            }
            catch (System.Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while retrieving the virtual machine template information.", ex);
                // If the mapping loop throws partway through, the disks added so far are still
                // returned.
                return retLst;
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while retrieving the virtual machine template information");
                return retLst;
            }
            finally
            {
                LogManager.NotifyEvent("VHD information query completed");
                LogManager.Log("ScTemplate::Initialize-Exit");
            }
        }

        /// <summary>
        /// Returns null until Initialize finds a match or a caller assigns a value.
        /// </summary>
        public Microsoft.Hosting.VirtualMachineManagement.DataContracts.TemplateInfo Template
        {
            get { return m_TemplateInfo; }
            set { m_TemplateInfo = value; }
        }
    }

    /// <summary>
    /// Text labels for two clone options, held in static fields that are not readonly.
    /// </summary>
    public static class ScCloneOptionsTags
    {
        public static string _clone_in_same_lun = "Clone in Same LUN";
        public static string _clone_base_name = "Clone Base Name";
    }
}
