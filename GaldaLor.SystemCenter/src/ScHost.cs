using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Datastructure to represent hosts(or cluster) in a multi node agents collection
    /// </summary>
    [Serializable]
    [DataContract]
    [XmlInclude(typeof(ScCluster))]
    [KnownType(typeof(ScCluster))]
    public class ScHost : ScObject
    {
        // true if SMCore is configured; otherwise false.
        [DataMember]
        [XmlIgnore]
        protected bool m_bSMCoreConfigured = false;

        // Host discovery/operations related messages
        [DataMember]
        protected List<string> m_ConfigurationMessagelist ;

        // Domain of the host
        [DataMember]
        [XmlIgnore]
        protected string m_strDomain = string.Empty;
        // Version
        [XmlIgnore]
        [DataMember]
        protected string m_strVersion = string.Empty;
        //Port
        [XmlIgnore]
        [DataMember]
        protected string m_strPort = string.Empty;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScHost()
        {
            // DataContractSerializer skips this constructor, so a received host keeps the type
            // that was sent.
            m_strType = ApplicationTypeConstants.HOST;
            
        }

        /// <summary>
        /// Public Constructor
        /// </summary>
        /// <param name="hostName"></param>
        public ScHost(string hostName) : 
            base ( hostName, ApplicationTypeConstants.HOST)
        {
            // Host starts out equal to the name passed in.
            Host = hostName;
        }

        /// <summary>
        /// Host domain property
        /// </summary>
        [XmlElement("domain")]
        public string Domain
        {
            // XmlSerializer writes this as <domain>. DataContractSerializer uses the field name
            // m_strDomain, so the two formats name the member differently.
            get
            {
                return m_strDomain;
            }
            set
            {
                m_strDomain = value;
            }
        }

        /// <summary>
        /// Host version property
        /// </summary>
        [XmlElement("version")]
        public string Version
        {
            get
            {
                return m_strVersion;
            }
            set
            {
                m_strVersion = value;
            }
        }

        /// <summary>
        /// Host port property
        /// </summary>
        [XmlElement("Port")]
        public string Port
        {
            get
            {
                return m_strPort;
            }
            set
            {
                m_strPort = value;
            }
        }

        /// <summary>
        /// SMCore configured or not on this host
        /// </summary>
        [XmlElement("configured")]
        public bool SMCoreConfigured
        {
            get
            {
                return m_bSMCoreConfigured;
            }
            set
            {
                m_bSMCoreConfigured = value;
            }
        }

        /// <summary>
        /// Configurattion meaages for this host when trying to configure SM-CR on the host
        /// </summary>
        public List<string> ConfigurationMessageList
        {
            // Has no XmlElement name, so XmlSerializer uses the property name here. The
            // DataContract name is m_ConfigurationMessagelist.
            get
            {
                return m_ConfigurationMessagelist;
            }
            set
            {
                m_ConfigurationMessagelist = value;
            }
        }

        /// <summary>
        /// Returns a copy of this object. Helper method to support serializing unspecified derived types.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Host is copied from Name, not from Host, so a clone always has Host equal to Name.
            // The message list is the same List instance in both objects.
            ScHost newHost = new ScHost()
            {
                Name = this.Name,
                Type = this.Type,
                Parent = this.Parent,
                Host = this.Name,
                Domain = this.Domain,
                Version = this.Version,
                SMCoreConfigured = this.SMCoreConfigured,
                Port = this.Port,
                ConfigurationMessageList = this.ConfigurationMessageList
            };

            // Children must be non-null. Each child is copied through its own Clone, and a result
            // that is not an ScObject is added as null.
            foreach (ScObject obj in this.Children)
            {
                ScObject childClone = obj.Clone() as ScObject;
                childClone.ParentScObject = newHost;
                newHost.Children.Add(childClone);
            }

            return newHost;
        }
    }

    /// <summary>
    /// Clust data structure
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScCluster : ScHost
    {
        /// <summary>
        /// Hosts that are members of this cluster
        /// Cluster name has been mapped to "hostname" in the agent XML.
        /// Cluster name has been duplicated as hsotname, to continue backward 
        /// compatibility on the client.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        protected List<string> m_Members;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScCluster()
        {
            // ScHost() runs first and sets HOST; this line then replaces it with CLUSTER.
            m_strType = ApplicationTypeConstants.CLUSTER;    
        }

        /// <summary>
        /// Cluster members
        /// </summary>
        [XmlElement("members")]
        public List<string> Members
        {
            get
            {
                return m_Members;
            }
            set
            {
                m_Members = value;
            }
        }

        /// <summary>
        /// Returns a copy of this object. Helper method to support serializing unspecified derived types.
        /// </summary>
        /// <returns></returns>
        public new object Clone()
        {
            // Declared with new, so calling Clone through an ScHost reference runs ScHost.Clone
            // and returns an ScHost without Members.
            ScCluster newCluster = new ScCluster()
            {
                Name = this.Name,
                Type = this.Type,
                Parent = this.Parent,
                Host = this.Name,
                Domain = this.Domain,
                Version = this.Version,
                SMCoreConfigured = this.SMCoreConfigured,
                Port = this.Port,
                ConfigurationMessageList = this.ConfigurationMessageList,
                Members = new List<string>()
            };

            // A null Members gives the copy an empty list. Its strings go into a fresh list, unlike
            // ConfigurationMessageList, which stays shared.
            foreach (string member in this.Members ?? new List<string>())
            {
                newCluster.Members.Add(member);
            }

            foreach (ScObject obj in this.Children)
            {
                ScObject childClone = obj.Clone() as ScObject;
                childClone.ParentScObject = newCluster;
                newCluster.Children.Add(childClone);
            }

            return newCluster;
        }
    }
}
