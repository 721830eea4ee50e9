using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Serializable list of multi node agent host. This class is meant to make easy to serialize list of objects
    /// as Hosts.
    /// </summary>
    [Serializable]
    public class ScHostInfo
    {

        /// <summary>
        /// XmlSerializer writes each entry as a repeated &lt;host&gt; element with no wrapping
        /// element. ScHostInfo has [Serializable] but no [DataContract], so DataContractSerializer
        /// serializes its fields rather than going by DataMember.
        /// </summary>
        [XmlElement("host")]
        public List<ScHost> Hosts
        {
            get
            {
                return m_hosts;
            }

            set
            {
                m_hosts = value;
            }
        }
		
        /// <summary>
        /// Joins host names with commas, so hosts "a" and "b" give "a,b". Returns an empty string
        /// when there are no hosts or when any step throws.
        /// </summary>
        public string GetHostList()
		{
			string strHostList = string.Empty;
			try
			{
			    // A null list yields an empty string rather than an exception.
			    if (m_hosts == null)
			    {
			        return strHostList;
			    }

			    foreach (ScHost hst in m_hosts)
				{
					// A null name adds an empty segment. A null entry in the list throws, and the
					// whole result becomes empty.
					strHostList = strHostList + hst.Name + ",";
				}
				// TrimEnd removes every trailing comma, so names "a" and null give "a" rather than
				// "a,".
				strHostList = strHostList.TrimEnd(',');
			}
			catch(Exception)
			{
				strHostList = string.Empty;
			}
			catch
			{
				strHostList = string.Empty;
			}
			return strHostList;
		}

        /// <summary>
        /// list of hosts
        /// </summary>
        [XmlIgnore]
        [DataMember]
        protected List<ScHost> m_hosts = new List<ScHost>();
		
    }
	
    /// <summary>
    /// Request to register host(s)
    /// 
    /// RegistrationHost Structure :
    /// 
    /// [DataMember]
    /// protected List<ScHost> m_hosts;
    /// 
    /// Members :
    /// 
    ///    property Hosts: List<ScHost>
    ///         ScHost :
    ///         
    ///             Properties :
    ///                -Description: 
    ///                 public string    Description {get; set;}
    ///                
    ///                -ActionCode
    ///                 public string    ActionCode {get; set;}
    ///                 
    ///                -Name
    ///                 public string    Name {get; set;}
    /// 
    ///                -Type
    ///                 public string    Type {get; set;}
    /// 
    ///                -State
    ///                 public string    State { get; set;}
    /// 
    ///                -Parent
    ///                 public string    Parent { get; set;}
    /// 
    ///                -Host
    ///                 public string    Host { get; set; }
    /// 
    ///                -Children
    ///                 public List<ScObject> Children { get; set; }
    /// 
    /// SAMPLE : RetrievalHostInfo Object containing hosts in format:
    /// ------------------------------------------------------------
    //    Hosts (type "List<ScHost>): 0 >< 1  >< 2 ><  ...... >< N ("> <" separated list of members)
   
    //    <ArrayOfScHost xmlns:i="http://www.w3.org/2001/XMLSchema-instance">
    //    <Description i:nil="true"/>
    //    <ActionCode i:nil="true"/>
    //    <SMCoreConfigured>true</SMCoreConfigured>
    //    <Test>fedafd</Test>
    //    <Type>smcore</Type>
    //    <State i:nil="true"/>
    //    <Parent i:nil="true"/>
    //    <Host i:nil="true"/>
    //    <Children i:nil="true" xmlns:a="http://schemas.microsoft.com/2003/10/Serialization/Arrays"/>
    //    </ArrayOfScHost>
    /// 
    /// </summary>
    [DataContract]
    public class ScRegisterHostsRequest : ScRequest
    {
        /// <summary>
        /// list of all hosts that need to be registered
        /// </summary>
        [DataMember]
        protected ScHostInfo m_hosts = new ScHostInfo();

        /// <summary>
        /// The property itself is not a data member; the wire carries the m_hosts field. Setting
        /// null sends a null host list.
        /// </summary>
        public ScHostInfo HostInfo
        {
            get
            {
                return m_hosts;
            }

            set
            {
                m_hosts = value;
            }
        }
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScRegisterHostsRequest()
        {
        }
    }

    /// <summary>
    /// Response for register host(s)
    ///
    /// RegistrationHost Structure :
    /// 
    /// [DataMember]
    /// protected List<ScHost> m_hosts;
    /// 
    /// Members :
    /// 
    ///    property Hosts: List<ScHost>
    ///         ScHost :
    ///         
    ///             Properties :
    ///                -Description: 
    ///                 public string    Description {get; set;}
    ///                
    ///                -ActionCode
    ///                 public string    ActionCode {get; set;}
    ///                 
    ///                -Name
    ///                 public string    Name {get; set;}
    /// 
    ///                -Type
    ///                 public string    Type {get; set;}
    /// 
    ///                -State
    ///                 public string    State { get; set;}
    /// 
    ///                -Parent
    ///                 public string    Parent { get; set;}
    /// 
    ///                -Host
    ///                 public string    Host { get; set; }
    /// 
    ///                -Children
    ///                 public List<ScObject> Children { get; set; }
    /// 
    /// SAMPLE : RetrievalHostInfo Object containing hosts in format:
    /// ------------------------------------------------------------
    //    Hosts (type "List<ScHost>): 0 >< 1  >< 2 ><  ...... >< N ("> <" separated list of members)
   
    //    <ArrayOfScHost xmlns:i="http://www.w3.org/2001/XMLSchema-instance">
    //    <Description i:nil="true"/>
    //    <ActionCode i:nil="true"/>
    //    <SMCoreConfigured>true</SMCoreConfigured>
    //    <Test>fedafd</Test>
    //    <Type>smcore</Type>
    //    <State i:nil="true"/>
    //    <Parent i:nil="true"/>
    //    <Host i:nil="true"/>
    //    <Children i:nil="true" xmlns:a="http://schemas.microsoft.com/2003/10/Serialization/Arrays"/>
    //    </ArrayOfScHost>
    ///
    /// </summary>
    [DataContract]
    public class ScRegisterHostsResponse : ScResponse
    {

        /// <summary>
        /// list of all hosts that need to be registered
        /// </summary>
        [DataMember]
        protected ScHostInfo m_hosts = new ScHostInfo();

        public ScHostInfo HostInfo
        {
            get
            {
                return m_hosts;
            }

            set
            {
                m_hosts = value;
            }
        }
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScRegisterHostsResponse()
        {
        }
    }

    /// <summary>
    /// Response for getting host(s) info
    /// </summary>
    [DataContract]
    public class ScGetHostInfoResponse : ScResponse
    {
        /// <summary>
        /// information about the requested host
        /// </summary>
        [DataMember]
        protected ScHost m_host = new ScHost();

        /// <summary>
        /// Built in code, this starts as a new ScHost with type HOST until replaced. A received
        /// response holds what was sent.
        /// </summary>
        public ScHost HostInfo
        {
            get
            {
                return m_host;
            }
            set
            {
                m_host = value;
            }
        }

    }

    /// <summary>
    /// Request to UnRegister host(s)
    /// 
    /// RegistrationHost Structure :
    /// 
    /// [DataMember]
    /// protected List<ScHost> m_hosts;
    /// 
    /// Members :
    /// 
    ///    property Hosts: List<ScHost>
    ///         ScHost :
    ///         
    ///             Properties :
    ///                -Description: 
    ///                 public string    Description {get; set;}
    ///                
    ///                -ActionCode
    ///                 public string    ActionCode {get; set;}
    ///                 
    ///                -Name
    ///                 public string    Name {get; set;}
    /// 
    ///                -Type
    ///                 public string    Type {get; set;}
    /// 
    ///                -State
    ///                 public string    State { get; set;}
    /// 
    ///                -Parent
    ///                 public string    Parent { get; set;}
    /// 
    ///                -Host
    ///                 public string    Host { get; set; }
    /// 
    ///                -Children
    ///                 public List<ScObject> Children { get; set; }
    /// 
    /// SAMPLE : RetrievalHostInfo Object containing hosts in format:
    /// ------------------------------------------------------------
    //    Hosts (type "List<ScHost>): 0 >< 1  >< 2 ><  ...... >< N ("> <" separated list of members)
   
    //    <ArrayOfScHost xmlns:i="http://www.w3.org/2001/XMLSchema-instance">
    //    <Description i:nil="true"/>
    //    <ActionCode i:nil="true"/>
    //    <SMCoreConfigured>true</SMCoreConfigured>
    //    <Test>fedafd</Test>
    //    <Type>smcore</Type>
    //    <State i:nil="true"/>
    //    <Parent i:nil="true"/>
    //    <Host i:nil="true"/>
    //    <Children i:nil="true" xmlns:a="http://schemas.microsoft.com/2003/10/Serialization/Arrays"/>
    //    </ArrayOfScHost>
    /// 
    /// </summary>
    [DataContract]
    [KnownType(typeof(ScCluster))]
    [KnownType(typeof(ScHost))]
    public class ScUnRegisterHostsRequest : ScRequest
    {
        /// <summary>
        /// list of all hosts that need to be unregistered
        /// </summary>
        [DataMember]
        protected ScHostInfo m_hosts = new ScHostInfo();

        /// <summary>
        /// The KnownType attributes on this class let the serializer accept ScCluster entries in
        /// the host list.
        /// </summary>
        public ScHostInfo HostInfo
        {
            get
            {
                return m_hosts;
            }

            set
            {
                m_hosts = value;
            }
        }

        public ScUnRegisterHostsRequest()
        {
        }
    }


    /// <summary>
    /// Response for unregister host(s)
    /// </summary>
    [DataContract]
    public class ScUnRegisterHostsResponse : ScResponse
    {
        public ScUnRegisterHostsResponse()
        {
        }
    }


    /// <summary>
    /// Request to invoke host discovery on multi-node agents like SCVMM.
    /// </summary>
    [DataContract]
    public class ScGetRegisteredHostsRequest : ScRequest
    {
        [DataMember]
        protected bool m_bCheckSMCoreConfigured;
        /// <summary>
        /// Only the field is serialized, under the name m_bCheckSMCoreConfigured.
        /// </summary>
        public bool CheckSMCoreConfigured
        {
            get { return m_bCheckSMCoreConfigured; }
            set { m_bCheckSMCoreConfigured = value; }
        }
        // Consructor
        public ScGetRegisteredHostsRequest()
        {
        }
    }

    /// <summary>
    /// Get Host info
    /// </summary>
    [DataContract]
    public class ScGetHostInfoRequest : ScRequest
    {
        [DataMember]
        protected string m_strHost = string.Empty;

        [DataMember]
        protected string m_strPort = string.Empty;

        /// <summary>
        /// Serialized through the fields m_strHost and m_strPort, not through these properties.
        /// </summary>
        public string Host
        {
            get
            {
                return m_strHost;
            }
            set
            {
                m_strHost = value;
            }
        }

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

        public ScGetHostInfoRequest()
        {
        }
    }


    /// <summary>
    /// Response with information about host(s) registered with corresponding multi-agent host.
    /// 
    /// RegistrationHost Structure :
    /// 
    /// [DataMember]
    /// protected List<ScHost> m_hosts;
    /// 
    /// Members :
    /// 
    ///    property Hosts: List<ScHost>
    ///         ScHost :
    ///         
    ///             Properties :
    ///                -Description: 
    ///                 public string    Description {get; set;}
    ///                
    ///                -ActionCode
    ///                 public string    ActionCode {get; set;}
    ///                 
    ///                -Name
    ///                 public string    Name {get; set;}
    /// 
    ///                -Type
    ///                 public string    Type {get; set;}
    /// 
    ///                -State
    ///                 public string    State { get; set;}
    /// 
    ///                -Parent
    ///                 public string    Parent { get; set;}
    /// 
    ///                -Host
    ///                 public string    Host { get; set; }
    /// 
    ///                -Children
    ///                 public List<ScObject> Children { get; set; }
    /// 
    /// SAMPLE : RetrievalHostInfo Object containing hosts in format:
    /// ------------------------------------------------------------
    //    Hosts (type "List<ScHost>): 0 >< 1  >< 2 ><  ...... >< N ("> <" separated list of members)
   
    //    <ArrayOfScHost xmlns:i="http://www.w3.org/2001/XMLSchema-instance">
    //    <Description i:nil="true"/>
    //    <ActionCode i:nil="true"/>
    //    <SMCoreConfigured>true</SMCoreConfigured>
    //    <Test>fedafd</Test>
    //    <Type>smcore</Type>
    //    <State i:nil="true"/>
    //    <Parent i:nil="true"/>
    //    <Host i:nil="true"/>
    //    <Children i:nil="true" xmlns:a="http://schemas.microsoft.com/2003/10/Serialization/Arrays"/>
    //    </ArrayOfScHost>
    /// </summary>
    [DataContract]
    public class ScGetRegisteredHostsResponse : ScResponse
    {

        /// <summary>
        /// list of all registered hosts
        /// </summary>
        [DataMember]
        protected ScHostInfo m_HostInfo = new ScHostInfo();

        public ScHostInfo HostInfo
        {
            get
            {
                return m_HostInfo;
            }
            set
            {
                m_HostInfo = value;
            }
        }

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ScGetRegisteredHostsResponse ()
        {
        }
    }
}
