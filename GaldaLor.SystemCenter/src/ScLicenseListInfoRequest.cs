/*
 * Request that carries operation data and an application instance for a license list query.
 * Initialize fills in defaults: a timestamp entry in Data, an operation id with a new GUID when
 * none is set, and a job_id entry copied from that id. Values that are already present are kept,
 * so a second call changes nothing.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;
    using System.ServiceModel;

    [DataContract]
    public class ScLicenseListInfoRequest : ScRequest
    {
        protected ScOperationData m_OperationData;
        protected ScAppInstance m_AppInstance;

        public ScLicenseListInfoRequest()
            : base()
        {
        }

        [DataMember]
        public ScOperationData Data
        {
            get
            {
                return (this.m_OperationData);
            }
            set
            {
                this.m_OperationData = value;
            }
        }

        [DataMember]
        public ScAppInstance AppInstance
        {
            get
            {
                return (this.m_AppInstance);
            }
            set
            {
                this.m_AppInstance = value;
            }
        }

        /// <summary>
        /// Data must be assigned before this runs, because a null Data throws at the first
        /// ContainsKey. Id is inherited from ScRequest.
        /// </summary>
        public void Initialize()
        {
            if (!Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime PresentDateTime = DateTime.Now;
                // The en-US culture fixes the timestamp format, with month before day, whatever
                // the machine's culture is; the time itself is local.
                System.Globalization.CultureInfo UsCulture = new System.Globalization.CultureInfo("en-US");
                string DateString = PresentDateTime.ToString(UsCulture);
                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, DateString, Types._datetime);
            }

            if (Id == null)
            {
                Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(Id.Id))
            {
                Id.Id = System.Guid.NewGuid().ToString();
            }

            // By this point Id.Id is always set, so job_id matches the operation id unless a
            // job_id entry already existed.
            if (!Data.ContainsKey(SCOperationConstants.job_id))
            {
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);
            }
        }
    }
}
