using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Globalization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// A SC Request contains the parameters that define the SC data management job
    /// that will be performed by the SC data management agent.
    /// </summary>
    [DataContract]
    public class ScRequest : ScMessage
    {
        /// <summary>
        /// Context information with which to execute this operation.
        /// </summary>
        public ScContext Context
        {
            set
            {
                context = value;
            }
            // May be null on a received request when no context was sent, because field
            // initializers do not run during DataContract deserialization.
            get
            {
                return context;
            }
        }

        /// <summary>
        /// Context data for WCF Service.
        /// </summary>
        [DataMember]
        protected ScContext context = new ScContext();
    }

   
    /// <summary>
    /// Request for creating LUN
    /// </summary>
    [DataContract]
    public class ScCreateStorageRequest : ScRequest
    {
        /// <summary>
        /// server
        /// </summary>
        protected string m_Server;

        /// <summary>
        /// LunPath
        /// </summary>
        protected ScLunPath m_LunPath;

        /// <summary>
        /// LunSize
        /// </summary>
        protected ScLunSize m_LunSize;

        /// <summary>
        /// list of initiator of node to connect
        /// </summary>
        protected List<string> m_initiatorList;

        /// <summary>
        /// data storage specific information for create storage operation
        /// </summary>
        protected ScOperationData m_OperationData;

        /// <summary>
        /// Instance of application to whom the LUN is mapped
        /// </summary>
        protected ScAppInstance m_AppInstance;
        protected bool m_bSpaceReserved;
        /// <summary>
        /// Mounpoint where the LunPath has to be connected in the host
        /// </summary>
        protected string m_MountPoint = string.Empty;

        /// <summary>
        /// Public constructor
        /// </summary>
        public ScCreateStorageRequest()
        {
        }

        /// <summary>
        /// Gets/sets server.
        /// </summary>
        [DataMember]
        public string Server
        {
            // The backing fields carry no DataMember, so the wire names are these property names.
            // Renaming a property changes the contract.
            get
            {
                return m_Server;
            }
            set
            {
                m_Server = value;
            }
        }

        /// <summary>
        /// Gets/Sets LunPath.
        /// </summary>
        [DataMember]
        public ScLunPath LunPath
        {
            get
            {
                return m_LunPath;
            }
            set
            {
                m_LunPath = value;
            }
        }

        /// <summary>
        /// Gets/Sets LunSize.
        /// </summary>
        [DataMember]
        public ScLunSize LunSize
        {
            get
            {
                return m_LunSize;
            }
            set
            {
                m_LunSize = value;
            }
        }

        /// <summary>
        /// Gets/Sets Drive/Mount point containing Disk/Host System.
        /// </summary>
        [DataMember]
        public string MountPoint
        {
            get
            {
                return m_MountPoint;
            }
            set
            {
                m_MountPoint = value;
            }
        }

        /// <summary>
        /// Gets/Sets iSCSI initiator list.
        /// </summary>
        [DataMember]
        public List<string> InitiatorList
        {
            get
            {
                return m_initiatorList;
            }
            set
            {
                m_initiatorList = value;
            }
        }

        /// <summary>
        /// Gets/Sets operation data.
        /// </summary>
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

        /// <summary>
        /// Gets/Sets 
        /// </summary>
        [DataMember]
        public ScAppInstance AppInstance
        {
            get
            {
                return m_AppInstance;
            }
            set
            {
                m_AppInstance = value;
            }
        }

        /// <summary>
        /// Serialized under the name "bSpaceReserved".
        /// </summary>
        [DataMember]
        public bool bSpaceReserved
        {
            get
            {
                return m_bSpaceReserved;
            }
            set
            {
                m_bSpaceReserved = value;
            }
        }
        /// <summary>
        /// Data must be set before this is called; with a null Data the ContainsKey call throws
        /// NullReferenceException. Only missing pieces are filled, so calling it twice changes
        /// nothing the second time.
        /// </summary>
        public void Initialize()
        {

            // Key matching in ScOperationData ignores case, so an existing "Time_Stamp"-style
            // entry under any casing is kept.
            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dt = DateTime.Now;

                // The fixed en-US culture gives the "M/d/yyyy h:mm:ss tt" pattern whatever culture
                // the caller runs under. The value is local time with no offset.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                string dtString = dt.ToString(ci);

                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, dtString, Types._datetime);
            }

            // A caller-supplied Id is kept; only a null Id is replaced.
            if (Id == null)
                Id = new ScOperationId();

            // Guid.ToString() gives the 36-character form, which is 32 hex digits with four
            // hyphens.
            if (String.IsNullOrEmpty(Id.Id))
                Id.Id = Guid.NewGuid().ToString();

            // Must run after Id.Id is filled, or job_id would hold null. An existing job_id is not
            // updated, so it can differ from a caller-set Id.Id.
            if (!Data.ContainsKey(SCOperationConstants.job_id))
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);
            

        }
    }


    /// <summary>
    /// Response for create storage
    /// </summary>
    [DataContract]
    public class ScCreateStorageResponse : ScResponse
    {
        /// <summary>
        /// The LUN created
        /// </summary>
        protected ScLun m_Lun;

        /// <summary>
        /// Public constructor
        /// </summary>
        public ScCreateStorageResponse()
        {
        }

        /// <summary>
        /// Gets Lun property
        /// </summary>
        [DataMember]
        public ScLun Lun
        {
            get
            {
                return m_Lun;
            }
            set
            {
                m_Lun = value;
            }
        }
    }

    /// <summary>
    /// Request for connect storage
    /// </summary>
    [DataContract]
    public class ScConnectStorageRequest : ScRequest
    {
        /// <summary>
        /// server
        /// </summary>
        protected string m_Server;

        /// <summary>
        /// LunPath
        /// </summary>
        protected ScLunPath m_LunPath;

        /// <summary>
        /// list of initiator of node to connect
        /// </summary>
        protected List<string> m_initiatorList;

        /// <summary>
        /// Mounpoint where the LunPath has to be connected in the host
        /// </summary>
        protected string m_MountPoint = string.Empty;

        /// <summary>
        /// data storage specific information for connect storage operation
        /// </summary>
        protected ScOperationData m_OperationData;

        /// <summary>
        /// Instance of application to whom the LUN is mapped
        /// </summary>
        protected ScAppInstance m_AppInstance;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScConnectStorageRequest()
        {
        }

        /// <summary>
        /// Server property
        /// </summary>
        [DataMember]
        public string Server
        {
            get
            {
                return m_Server;
            }
            set
            {
                m_Server = value;
            }
        }

        /// <summary>
        /// LunPath property
        /// </summary>
        [DataMember]
        public ScLunPath LunPath
        {
            get
            {
                return m_LunPath;
            }
            set
            {
                m_LunPath = value;
            }
        }

        /// <summary>
        /// Gets/Sets iSCSI initiator list.
        /// </summary>
        [DataMember]
        public List<string> InitiatorList
        {
            get
            {
                return m_initiatorList;
            }
            set
            {
                m_initiatorList = value;
            }
        }

        /// <summary>
        /// Gets/Sets operation data.
        /// </summary>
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

        /// <summary>
        /// Gets/Sets Drive/Mount point containing Disk/Host System.
        /// </summary>
        [DataMember]
        public string MountPoint
        {
            get
            {
                return m_MountPoint;
            }
            set
            {
                m_MountPoint = value;
            }
        }

        /// <summary>
        /// Gets/Sets 
        /// </summary>
        [DataMember]
        public ScAppInstance AppInstance
        {
            get
            {
                return m_AppInstance;
            }
            set
            {
                m_AppInstance = value;
            }
        }

        /// <summary>
        /// Same steps, order and preconditions as ScCreateStorageRequest.Initialize. The copies
        /// must be kept in step.
        /// </summary>
        public void Initialize()
        {

            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dt = DateTime.Now;

                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                string dtString = dt.ToString(ci);

                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, dtString, Types._datetime);
            }

            if (Id == null)
                Id = new ScOperationId();

            if (String.IsNullOrEmpty(Id.Id))
                Id.Id = Guid.NewGuid().ToString();

            if (!Data.ContainsKey(SCOperationConstants.job_id))
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);


        }
    }

    /// <summary>
    /// Response For connect storage
    /// </summary>
    [DataContract]
    public class ScConnectStorageResponse : ScResponse
    {
        /// <summary>
        /// LUN which is connected.
        /// </summary>
        protected ScLun m_Lun;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScConnectStorageResponse()
        {
        }

        /// <summary>
        /// Lun propetry
        /// </summary>
        [DataMember]
        public ScLun Lun
        {
            get
            {
                return m_Lun;
            }
            set
            {
                m_Lun = value;
            }
        }
    }

    /// <summary>
    /// Request for disconnect storage
    /// </summary>
    [DataContract]
    public class ScDisconnectStorageRequest : ScRequest
    {
        /// <summary>
        /// server
        /// </summary>
        protected string m_Server;

        /// <summary>
        /// Drive or Path to the Volume to be disconnected
        /// </summary>
        protected string m_MountPoint;

        /// <summary>
        /// LunPath
        /// </summary>
        protected ScLunPath m_LunPath;

        /// <summary>
        /// whether to enforce dismount
        /// </summary>
        protected bool _force;

        /// <summary>
        /// data storage specific information for disconnect storage operation
        /// </summary>
        protected ScOperationData m_OperationData;

        /// <summary>
        /// Instance of application to whom the LUN is mapped
        /// </summary>
        protected ScAppInstance m_AppInstance;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScDisconnectStorageRequest()
        {
        }

        /// <summary>
        /// server property
        /// </summary>
        [DataMember]
        public string Server
        {
            get
            {
                return m_Server;
            }
            set
            {
                m_Server = value;
            }
        }

        /// <summary>
        /// LunPath property
        /// </summary>
        [DataMember]
        public ScLunPath LunPath
        {
            get
            {
                return m_LunPath;
            }
            set
            {
                m_LunPath = value;
            }
        }
        /// <summary>
        /// Gets/Sets Drive/Mount point containing Disk/Host System.
        /// </summary>
        [DataMember]
        public string MountPoint
        {
            get
            {
                // Unlike the create and connect requests, m_MountPoint has no initializer, so this
                // returns null until set.
                return m_MountPoint;
            }
            set
            {
                m_MountPoint = value;
            }
        }

        /// <summary>
        /// whether to enforce dismount
        /// </summary>
        [DataMember]
        public bool Force
        {
            get
            {
                return _force;
            }
            set
            {
                _force = value;
            }
        }

        /// <summary>
        /// Gets/Sets operation data.
        /// </summary>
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

        /// <summary>
        /// App instance property
        /// </summary>
        [DataMember]
        public ScAppInstance AppInstance
        {
            get
            {
                return m_AppInstance;
            }
            set
            {
                m_AppInstance = value;
            }
        }

        /// <summary>
        /// Same steps, order and preconditions as ScCreateStorageRequest.Initialize. The copies
        /// must be kept in step.
        /// </summary>
        public void Initialize()
        {

            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dt = DateTime.Now;

                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                string dtString = dt.ToString(ci);

                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, dtString, Types._datetime);
            }

            if (Id == null)
                Id = new ScOperationId();

            if (String.IsNullOrEmpty(Id.Id))
                Id.Id = Guid.NewGuid().ToString();

            if (!Data.ContainsKey(SCOperationConstants.job_id))
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);


        }
    }

    /// <summary>
    /// Response for disconnect storage
    /// </summary>
    [DataContract]
    public class ScDisconnectStorageResponse : ScResponse
    {
        /// <summary>
        /// Lun which is disconnected
        /// </summary>
        protected ScLun m_Lun;

        /// <summary>
        /// public constructor
        /// </summary>
        public ScDisconnectStorageResponse()
        {
        }

        /// <summary>
        /// Lun property
        /// </summary>
        [DataMember]
        public ScLun Lun
        {
            get
            {
                return m_Lun;
            }
            set
            {
                m_Lun = value;
            }
        }
    }


    /// <summary>
    /// Request for delete storage
    /// </summary>
    [DataContract]
    public class ScDeleteStorageRequest : ScRequest
    {
        /// <summary>
        /// server
        /// </summary>
        protected string m_Server;

        /// <summary>
        /// Drive or Path to the Volume to be disconnected
        /// </summary>
        protected string m_MountPoint;

        /// <summary>
        /// LunPath
        /// </summary>
        protected ScLunPath m_LunPath;

        /// <summary>
        /// whether to enforce dismount
        /// </summary>
        protected bool _force;

        /// <summary>
        /// data storage specific information for delete storage operation
        /// </summary>
        protected ScOperationData m_OperationData;

        /// <summary>
        /// Instance of application to whom the LUN is mapped
        /// </summary>
        protected ScAppInstance m_AppInstance;

        /// <summary>
        /// Public constructor
        /// </summary>
        public ScDeleteStorageRequest()
        {
        }
      
        /// <summary>
        /// server property
        /// </summary>
        [DataMember]
        public string Server
        {
            get
            {
                return m_Server;
            }
            set
            {
                m_Server = value;
            }
        }
      
        /// <summary>
        /// LunPath property
        /// </summary>
        [DataMember]
        public ScLunPath LunPath
        {
            get
            {
                return m_LunPath;
            }
            set
            {
                m_LunPath = value;
            }
        }
        /// <summary>
        /// Gets/Sets Drive/Mount point containing Disk/Host System.
        /// </summary>
        [DataMember]
        public string MountPoint
        {
            get
            {
                // m_MountPoint has no initializer here either, so this returns null until set.
                return m_MountPoint;
            }
            set
            {
                m_MountPoint = value;
            }
        }

        /// <summary>
        /// whether to enforce dismount
        /// </summary>
        [DataMember]
        public bool Force
        {
            get
            {
                return _force;
            }
            set
            {
                _force = value;
            }
        }

        /// <summary>
        /// Gets/Sets operation data.
        /// </summary>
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

        /// <summary>
        /// App instance property
        /// </summary>
        [DataMember]
        public ScAppInstance AppInstance
        {
            get
            {
                return m_AppInstance;
            }
            set
            {
                m_AppInstance = value;
            }
        }

        /// <summary>
        /// Same steps, order and preconditions as ScCreateStorageRequest.Initialize. The copies
        /// must be kept in step.
        /// </summary>
        public void Initialize()
        {

            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dt = DateTime.Now;

                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                string dtString = dt.ToString(ci);

                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, dtString, Types._datetime);
            }

            if (Id == null)
                Id = new ScOperationId();

            if (String.IsNullOrEmpty(Id.Id))
                Id.Id = Guid.NewGuid().ToString();

            if (!Data.ContainsKey(SCOperationConstants.job_id))
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);


        }
    }

   
    /// <summary>
    /// Response for delete storage
    /// </summary>
    [DataContract]
    public class ScDeleteStorageResponse : ScResponse 
    {
        /// <summary>
        /// Lun which is deleted
        /// </summary>
        protected ScLun m_Lun;

        /// <summary>
        /// Public constructor
        /// </summary>
        public ScDeleteStorageResponse()
        {
        }
        /// <summary>
        /// Lun property
        /// </summary>
        [DataMember]
        public ScLun Lun
        {
            get
            {
                return m_Lun;
            }
            set
            {
                m_Lun = value;
            }
        }
    }
}
