/*
 * Response for a license list query: a list of SCLicenseInfo entries and an SCAPIStatus, both
 * serialized as data members. Both fields start as new empty objects, so a fresh response has no
 * null members, but either setter can still store null.
 */
namespace GaldaLor.SystemCenter
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContract]
    public class ScLicenseListInfoResponse : ScResponse
    {
        protected SCAPIStatus m_ApiStatus = new SCAPIStatus();
        protected List<SCLicenseInfo> m_Licensenfo = new List<SCLicenseInfo>();

        public ScLicenseListInfoResponse()
            : base()
        {
        }

        [DataMember]
        public List<SCLicenseInfo> LicenseInfo
        {
            get
            {
                return m_Licensenfo;
            }

            set
            {
                m_Licensenfo = value;
            }
        }

        [DataMember]
        public SCAPIStatus APIStatus
        {
            get
            {
                return m_ApiStatus;
            }

            set
            {
                m_ApiStatus = value;
            }
        }
    }
}
