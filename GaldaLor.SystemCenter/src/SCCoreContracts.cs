/*
 * Defines the WCF data contracts for block-range clone operations, LUN listing, system CLI calls
 * and system info queries. Each request class derives from ScRequest and pairs an ScOperationData
 * bag with an ScAppInstance. Its Initialize stamps the bag with a timestamp, makes sure the
 * inherited Id holds a GUID, and records that Id as the job id. Each response class derives from
 * ScResponse and carries an SCAPIStatus next to any payload, and these are pre-allocated so a new
 * response holds empty objects rather than null. Data must be assigned before Initialize runs,
 * because Initialize reads it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Globalization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Reports the outcome of an API call as a status text, a failure reason text and an integer
    /// error number; every response class in this file embeds one as APIStatus.
    /// </summary>
    [DataContract]
    public class SCAPIStatus
    {
        [DataMember]
        public string szStatus;
        [DataMember]
        public string szFailureReason;
        [DataMember]
        public Int32 iErrno;

        public SCAPIStatus()
        {
        }
    }

    /// <summary>
    /// Identifies a clone operation by a 64-bit operation id paired with a volume UUID string.
    /// Clone start responses return this type, and status, stop and clear requests carry it.
    /// </summary>
    [DataContract]
    public class SCCloneIdInfo
    {
        [DataMember]
        public Int64 iCloneOpId;
        [DataMember]
        public string szVolumeUuid;

        public SCCloneIdInfo()
        {
        }
    }

    /// <summary>
    /// One entry of ScCloneListStatusResponse.OpInfoList describing a clone operation's progress.
    /// iBlocksCopied, iTotalBlocks and iPercentDone are separate serialized values, and nothing in
    /// this class derives one from another.
    /// </summary>
    [DataContract]
    public class SCOpInfo
    {
        [DataMember]
        public List<LBARangeCloneInput> lstBlockRange;
        [DataMember]
        public Int64 iBlocksCopied;
        [DataMember]
        public SCCloneIdInfo cloneIdInfo;
        [DataMember]
        public string szCloneState;
        [DataMember]
        public string szCloneType;
        [DataMember]
        public string szDestinationFile;
        [DataMember]
        public Int64 iError;
        [DataMember]
        public Int32 iPercentDone;
        [DataMember]
        public string szReason;
        [DataMember]
        public string szSourceFile;
        [DataMember]
        public Int64 iTotalBlocks;

        public SCOpInfo()
        {
        }
    }

    /// <summary>
    /// Requests a clone of block ranges from SrcPath to DestPath. The ranges are held as
    /// LBARangeCloneInput items and are exposed a second time, converted, as the Ontapi BlockRange
    /// array.
    /// </summary>
    [DataContract]
    public class ScCloneStartRequest : ScRequest
    {
        /// <summary>
        /// Backing array for OntapBlockRanges; the getter rebuilds it from m_lstBlockRanges on
        /// every read, so it only mirrors the list.
        /// </summary>
        protected GaldaLor.Ontapi.Filer.Clone.BlockRange [] m_arrOntapBlockRange;
        /// <summary>
        /// Starts as an empty list, so OntapBlockRanges yields a zero-length array until ranges are
        /// added.
        /// </summary>
        protected List<LBARangeCloneInput> m_lstBlockRanges = new List<LBARangeCloneInput>();
        protected bool m_bChangeLog;
        protected string m_szDestPath = String.Empty;
        protected string m_szSrcPath = String.Empty;
        protected bool m_bNoSnap;
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScCloneStartRequest()
        {
        }

        [DataMember]
        public List<LBARangeCloneInput> BlockRanges
        {
            get { return this.m_lstBlockRanges; }
            set { this.m_lstBlockRanges = value; }
        }

        /// <summary>
        /// Both BlockRanges and this property are data members, so a serialized request carries the
        /// same ranges in both forms.
        /// </summary>
        [DataMember]
        public GaldaLor.Ontapi.Filer.Clone.BlockRange [] OntapBlockRanges
        {
            // Builds a fresh array sized to the list and copies the source block, destination
            // block and count of each entry in list order. For example, ranges (src 100, dst 200,
            // count 8) and (src 300, dst 400, count 16) give a two-element array with the same
            // numbers. A value assigned through the setter is replaced by the next read.
            get
            {
                m_arrOntapBlockRange = new GaldaLor.Ontapi.Filer.Clone.BlockRange[this.m_lstBlockRanges.Count()];

                int index = 0;
                GaldaLor.Ontapi.Filer.Clone.BlockRange blkRange;
                foreach (LBARangeCloneInput lbaRange in m_lstBlockRanges)
                {
                    blkRange = new GaldaLor.Ontapi.Filer.Clone.BlockRange();

                    blkRange.SourceBlockNumber = lbaRange.nSrcBlockNumber;
                    blkRange.DestinationBlockNumber = lbaRange.nDestinationBlockNumber;
                    blkRange.BlockCount = lbaRange.nBlockCount;

                    m_arrOntapBlockRange[index] = blkRange;
                    index++;
                }

                return m_arrOntapBlockRange;
            }
            set { this.m_arrOntapBlockRange = value; }
        }

        [DataMember]
        public Boolean ChangeLog
        {
            get { return this.m_bChangeLog; }
            set { this.m_bChangeLog = value; }
        }

        [DataMember]
        public String DestPath
        {
            get { return this.m_szDestPath; }
            set { this.m_szDestPath = value; }
        }

        [DataMember]
        public String SrcPath
        {
            get { return this.m_szSrcPath; }
            set { this.m_szSrcPath = value; }
        }

        [DataMember]
        public Boolean NoSnap
        {
            get { return this.m_bNoSnap; }
            set { this.m_bNoSnap = value; }
        }
        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Fills in correlation data before the request is sent: a timestamp, a GUID operation id
        /// and a job id matching it. Each step fills only what is missing, so values the caller
        /// supplied are kept and a second call adds nothing.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                // Uses local time; with an en-US culture, ToString gives the general pattern of
                // month/day/year followed by 12-hour time with AM/PM, and the entry is tagged with
                // the datetime type.
                DateTime dateTime = DateTime.Now;                
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            // Id is inherited from ScRequest; it is created here when absent so the GUID step
            // below has an object to write to.
            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            // Must run after the Id steps because the job id copies Id.Id. An existing job_id
            // entry is left as it is, even when it differs from Id.Id.
            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }

    }

    /// <summary>
    /// Reply to a clone start; CloneIdInfo is the same SCCloneIdInfo type that the status, stop and
    /// clear requests carry.
    /// </summary>
    [DataContract]
    public class ScCloneStartResponse : ScResponse
    {
        /// <summary>
        /// Both members start as empty objects, so a freshly constructed response gives readers
        /// objects with unset fields rather than null.
        /// </summary>
        protected SCCloneIdInfo m_CloneIdInfo      = new SCCloneIdInfo();
        protected SCAPIStatus   m_ApiStatus        = new SCAPIStatus();

        public ScCloneStartResponse()
        {
        }

        [DataMember]
        public SCCloneIdInfo CloneIdInfo
        {
            get { return this.m_CloneIdInfo; }
            set { this.m_CloneIdInfo = value; }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// Asks for clone operation status; it carries a CloneIdInfo, which starts as an empty
    /// SCCloneIdInfo.
    /// </summary>
    [DataContract]
    public class ScCloneListStatusRequest : ScRequest
    {
        protected SCCloneIdInfo m_CloneIdInfo = new SCCloneIdInfo();
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;
        
        public ScCloneListStatusRequest()
        {
        }

        [DataMember]
        public SCCloneIdInfo CloneIdInfo
        {
            get { return this.m_CloneIdInfo; }
            set { this.m_CloneIdInfo = value; }
        }
        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Uses the same steps and rules as ScCloneStartRequest.Initialize: timestamp first, then
        /// Id, then a job_id copied from Id.Id. Data must be set first.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }

    }

    /// <summary>
    /// Status reply; OpInfoList holds SCOpInfo entries and starts empty, so a reply with no results
    /// reads as an empty list.
    /// </summary>
    [DataContract]
    public class ScCloneListStatusResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();
        protected List<SCOpInfo> m_lstOpInfo = new List<SCOpInfo>();

        public ScCloneListStatusResponse()
        {
        }

        [DataMember]
        public List<SCOpInfo> OpInfoList
        {
            get { return this.m_lstOpInfo; }
            set { this.m_lstOpInfo = value; }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// Asks to stop the clone operation given by CloneIdInfo.
    /// </summary>
    [DataContract]
    public class ScCloneStopRequest : ScRequest
    {
        protected SCCloneIdInfo m_CloneIdInfo = new SCCloneIdInfo();
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScCloneStopRequest()
        {
        }

        [DataMember]
        public SCCloneIdInfo CloneIdInfo
        {
            get { return this.m_CloneIdInfo; }
            set { this.m_CloneIdInfo = value; }
        }
        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Identical to the other request Initialize methods; ScCloneStartRequest.Initialize
        /// describes the order and rules.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }

    }

    /// <summary>
    /// Stop reply carrying only the API status.
    /// </summary>
    [DataContract]
    public class ScCloneStopResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();

        public ScCloneStopResponse()
        {
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// Asks to clear the clone operation given by CloneIdInfo.
    /// </summary>
    [DataContract]
    public class ScCloneClearRequest : ScRequest
    {
        protected SCCloneIdInfo m_CloneIdInfo = new SCCloneIdInfo();
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScCloneClearRequest()
        {
        }

        [DataMember]
        public SCCloneIdInfo CloneIdInfo
        {
            get { return this.m_CloneIdInfo; }
            set { this.m_CloneIdInfo = value; }
        }
        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Same timestamp, Id and job_id steps as the other requests; Data must already be
        /// assigned.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }

    }

    /// <summary>
    /// Clear reply carrying only the API status.
    /// </summary>
    [DataContract]
    public class ScCloneClearResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();

        public ScCloneClearResponse()
        {
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// One LUN entry, holding only its path string.
    /// </summary>
    [DataContract]
    public class SCLunInfo
    {
        [DataMember]
        public string szPath;

        public SCLunInfo()
        {
        }
    }

    /// <summary>
    /// Requests LUN information for LunPath, which defaults to an empty string rather than null.
    /// </summary>
    [DataContract]
    public class ScLunListInfoRequest : ScRequest
    {
        protected string m_lunPath = String.Empty;
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScLunListInfoRequest()
        {
        }

        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        [DataMember]
        public String LunPath
        {
            get { return this.m_lunPath; }
            set { this.m_lunPath = value; }
        }


        /// <summary>
        /// Same timestamp, Id and job_id steps as the other requests; Data must already be
        /// assigned.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }

    }

    /// <summary>
    /// LUN list reply; LunListInfo starts as an empty list of SCLunInfo entries.
    /// </summary>
    [DataContract]
    public class ScLunListInfoResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();
        protected List<SCLunInfo> m_lstLunInfo = new List<SCLunInfo>();

        public ScLunListInfoResponse()
        {
        }

        [DataMember]
        public List<SCLunInfo> LunListInfo
        {
            get { return this.m_lstLunInfo; }
            set { this.m_lstLunInfo = value; }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// Carries an argument array for a system CLI call, along with the usual Data, AppInstance and
    /// inherited Id.
    /// </summary>
    [DataContract]
    public class ScSystemCliRequest : ScRequest
    {
        protected string[] m_argsArr;
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScSystemCliRequest()
        {
        }

        /// <summary>
        /// m_argsArr stays null until assigned; the getter returns the array that was last
        /// assigned.
        /// </summary>
        [DataMember]
        public string[] ArgsArr
        {
            get { return this.m_argsArr; }
            set {
                this.m_argsArr = new string[value.Count()];                
                this.m_argsArr = value; }
        }
        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Same timestamp, Id and job_id steps as the other requests; Data must already be
        /// assigned.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }
    }

    /// <summary>
    /// CLI reply; Output starts as an empty string, not null.
    /// </summary>
    [DataContract]
    public class ScSystemCliResponse : ScResponse
    {
        protected string m_strOutput = String.Empty;
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();
       
        public ScSystemCliResponse()
        {
        }

        [DataMember]
        public string Output
        {
            get { return this.m_strOutput; }
            set { this.m_strOutput = value; }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// System info payload holding only a model string.
    /// </summary>
    [DataContract]
    public class SCSystemInfo
    {
        [DataMember]
        public string szSystemModel;

        public SCSystemInfo()
        {
        }
    }

    /// <summary>
    /// Requests system info and has no parameters beyond Data, AppInstance and the inherited Id.
    /// </summary>
    [DataContract]
    public class ScSystemGetInfoRequest : ScRequest
    {
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScSystemGetInfoRequest()
        {
        }

        [DataMember]
        public ScOperationData Data
        {
            get { return this.m_OperationData; }
            set { this.m_OperationData = value; }
        }
        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return this.m_AppInstance; }
            set { this.m_AppInstance = value; }
        }

        /// <summary>
        /// Same timestamp, Id and job_id steps as the other requests; Data must already be
        /// assigned.
        /// </summary>
        public void Initialize()
        {
            // Initialize timestamp

            // locked to "en-us" to prevent conversion issues

            if (!this.Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime dateTime = DateTime.Now;
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

                String strTimestamp = dateTime.ToString(cultureInfo);

                this.Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimestamp, Types._datetime);
            }

            if (this.Id == null)
            {
                this.Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(this.Id.Id))
            {
                this.Id.Id = System.Guid.NewGuid().ToString();
            }

            if (!this.Data.ContainsKey(SCOperationConstants.job_id))
            {
                this.Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, this.Id.Id, Types._str);
            }
        }
    }

    /// <summary>
    /// System info reply; SystemInfo and APIStatus both start as empty objects.
    /// </summary>
    [DataContract]
    public class ScSystemGetInfoResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();
        protected SCSystemInfo m_SystemInfo = new SCSystemInfo();

        public ScSystemGetInfoResponse()
        {
        }

        [DataMember]
        public SCSystemInfo SystemInfo
        {
            get { return this.m_SystemInfo; }
            set { this.m_SystemInfo = value; }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get { return this.m_ApiStatus; }
            set { this.m_ApiStatus = value; }
        }
    }

    /// <summary>
    /// License entry with a code and a service name.
    /// </summary>
    [DataContract]
    public class SCLicenseInfo
    {
        [DataMember]
        public string szCode;
        /// <summary>
        /// Has no DataMember attribute, so DataContractSerializer sends only szCode, and
        /// szServiceName arrives null on the receiving side.
        /// </summary>
        public string szServiceName;

        public SCLicenseInfo()
        {
        }
    }
}
