/*
 * Defines the serializable request that the cloning service acts on: the hosts, mount point,
 * template, objects to clone, clone count and two flags. The constructor creates Data and
 * AppInstance so that they are not null. Initialize then adds a timestamp, an operation id and a
 * job_id entry to Data. It only adds each one where it is missing, so calling it again keeps the
 * earlier values. Clone makes a shallow copy, so the copy shares every reference member with the
 * source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Clone Request to be serviced by the cloning service.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ScTemplate))]
    [KnownType(typeof(ScVHD))]
    public class ScCreateCloneRequest:ScRequest, ICloneable
    {
        protected uint m_NumberofClones;
        protected ScHost m_DestinationHost;
        protected ScHost m_Scvmmhost;
        protected string m_Mountpoint;
        protected ScOperationData m_OperationData;

        protected List<ScObject> m_lstObjectsToClone = new List<ScObject>();
        protected ScAppInstance m_AppInstance;
        protected ScTemplate m_Template;

        /// <summary>
        /// JobGuid stays Guid.Empty until a caller assigns it; Initialize does not touch it.
        /// </summary>
        protected Guid m_JobGuid = Guid.Empty;
        protected bool m_bStartVM;
        protected bool m_bJustClone;

        /// <summary>
        /// Data must exist before Initialize runs, because Initialize calls Data.ContainsKey before
        /// anything else.
        /// </summary>
        public ScCreateCloneRequest()
        {
            Data = new ScOperationData();
            AppInstance = new ScAppInstance();
        }

        [DataMember]
        public ScHost SCVMMHost
        {
            get
            {
                return m_Scvmmhost;
            }
            set
            {
                m_Scvmmhost = value;
            }
        }

        [DataMember]
        public uint NumberofClones
        {
            get { return m_NumberofClones; }
            set { m_NumberofClones = value; }
        }

        [DataMember]
        public ScHost DestinationHost
        {
            get { return m_DestinationHost; }
            set { m_DestinationHost = value; }
        }

        [DataMember]
        public string MountPoint
        {
            get { return m_Mountpoint; }
            set { m_Mountpoint = value; }
        }

        [DataMember]
        public ScTemplate Template
        {
            get
            {
                return m_Template;
            }
            set
            {
                m_Template = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, but the setter accepts any list, including null.
        /// </summary>
        [DataMember]
        public List<ScObject> AppObjects
        {
            get { return m_lstObjectsToClone; }
            set { m_lstObjectsToClone = value; }
        }

        [DataMember]
        public ScOperationData Data
        {
            get
            {
                return m_OperationData;
            }

            set
            {
                m_OperationData = value;
            }
        }

        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return m_AppInstance; }
            set { m_AppInstance = value; }
        }

        [DataMember]
        public Guid JobGuid
        {
            get
            {
                return m_JobGuid;
            }

            set
            {
                m_JobGuid = value;
            }
        }

        [DataMember]
        public bool bStartVM
        {
            get { return m_bStartVM; }
            set { m_bStartVM = value; }
        }

        [DataMember]
        public Boolean bJustClone
        {
            get { return m_bJustClone; }
            set { m_bJustClone = value; }
        }

        /// <summary>
        /// Initializes the values for Request Contract
        /// </summary>
        public void Initialize()
        {
            // The timestamp is written only once, so the first Initialize call fixes the request
            // time and later calls keep it.
            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                // The en-US culture gives the same local-time text, with month before day and an
                // AM/PM suffix, whatever the server culture is.
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                string time = dateTime.ToString(provider);
                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, time, Types._datetime);
            }

            // Id must be created and filled before the job_id step, because that step copies
            // Id.Id.
            if (Id == null)
            {
                Id = new ScOperationId();
            }

            // An empty Id string is treated the same as a missing one and replaced with a new GUID
            // string.
            if (String.IsNullOrEmpty(Id.Id))
            {
                Id.Id = Guid.NewGuid().ToString();
            }

            // job_id is copied from Id.Id only when the key is absent. If Id later changes, an
            // existing job_id keeps its old value.
            if (!Data.ContainsKey(SCOperationConstants.job_id))
            {
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);
            }
        }

        /// <summary>Cloning the CreateCloneRequest</summary>
        public object Clone()
        {
            // The constructor's fresh Data and AppInstance are replaced straight away by the
            // source's references.
            ScCreateCloneRequest result = new ScCreateCloneRequest();
            try
            {
                result.AppInstance = AppInstance;
                // The list, Data, Id and host objects are shared rather than copied, so a change
                // made through the copy also shows in the source.
                result.AppObjects = AppObjects;
                result.Context = Context;
                result.Data = Data;
                result.DestinationHost = DestinationHost;
                result.Id = Id;
                result.NumberofClones = NumberofClones;
                result.SCVMMHost = SCVMMHost;
                result.MountPoint = MountPoint;
                result.Template = Template;
                result.JobGuid = JobGuid;
                result.bStartVM = bStartVM;
                result.bJustClone = bJustClone;
                return result;
            }
            catch (System.Exception)
            {
                // If a property accessor throws, the copy is returned with only the members
                // assigned before the failure.
                return result;
            }
            catch
            {
                return result;
            }
        }
    }
}
