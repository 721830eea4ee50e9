/*
 * Carries the data for one discovery request: target host, resource id, operation data and app
 * instance. Initialize must run before the request is used; it fills in a missing timestamp,
 * operation id and job id, and leaves values that are already set unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
    public class ScDiscoverResourceRequest : ScRequest
    {
        protected ScHost m_TargetHost;
        protected ScObject m_scResourceID;
        protected ScOperationData m_OperationData = null;
        protected ScAppInstance m_AppInstance = null;

        /// <summary>
        /// Creating Data here lets Initialize call Data.ContainsKey without a null check.
        /// TargetHost and scResourceID start out null.
        /// </summary>
        public ScDiscoverResourceRequest()
            : base()
        {
            Data = new ScOperationData();
            AppInstance = new ScAppInstance();
        }

        [DataMember]
        public ScHost TargetHost
        {
            get { return m_TargetHost; }
            set { m_TargetHost = value; }
        }

        [DataMember]
        public ScObject scResourceID
        {
            get { return m_scResourceID; }
            set { m_scResourceID = value; }
        }

        [DataMember]
        public ScOperationData Data
        {
            get { return m_OperationData; }
            set { m_OperationData = value; }
        }

        [DataMember]
        public ScAppInstance AppInstance
        {
            get { return m_AppInstance; }
            set { m_AppInstance = value; }
        }

        /// <summary>
        /// The order of steps matters: Id is created and given a new GUID before job_id is copied
        /// from Id.Id, so a fresh request ends up with a job id equal to its operation id. A second
        /// call adds nothing.
        /// </summary>
        public void Initialize()
        {
            if (false == Data.ContainsKey(SCOperationConstants.time_stamp))
            {
                DateTime now = DateTime.Now;
                // The en-US culture gives the timestamp a fixed month/day/year format with AM/PM,
                // whatever the culture of the machine.
                System.Globalization.CultureInfo usCulture = new System.Globalization.CultureInfo("en-US");
                String strTimeStamp = now.ToString(usCulture);

                Data[SCOperationConstants.time_stamp] = new ScKeyValue(SCOperationConstants.time_stamp, strTimeStamp, Types._datetime);
            }

            if (null == Id)
            {
                Id = new ScOperationId();
            }

            if (String.IsNullOrEmpty(Id.Id))
            {
                Id.Id = Guid.NewGuid().ToString();
            }

            if (false == Data.ContainsKey(SCOperationConstants.job_id))
            {
                Data[SCOperationConstants.job_id] = new ScKeyValue(SCOperationConstants.job_id, Id.Id, Types._str);
            }
        }

    }
}
