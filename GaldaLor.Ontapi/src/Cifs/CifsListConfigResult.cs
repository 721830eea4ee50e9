/*
 * Holds the reply data of the CIFS configuration listing as an XmlSerializer-mapped object rooted
 * at a results element. Each public property only stores into and reads from one private backing
 * field, and its XmlElement or XmlArray name binds it to one child element of the reply.
 * NetBIOSServername, AuthType and SecurityStyle carry the Required marker; the other properties
 * may stay null when the reply leaves them out.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Result Data Fields:
  ///    AD-site?: string
  ///    DC-connection[]*: connection-info*
  ///    DNS-domainname?: string
  ///    LDAP-connection[]*: connection-info*
  ///    NetBIOS-domainname?: string
  ///    NetBIOS-servername: string
  ///    Windows-type?: string
  ///    auth-type: string
  ///    security-style: string
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class CifsListConfigResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlElement("AD-site")]
    public string ADSite {
      get { return ADSiteField; }
      set { ADSiteField = value; }
    }

    ///<remarks/>
    [XmlArray("DC-connection")]
    [XmlArrayItem("connection-info")]
    public ConnectionInfo[] DCConnection {
      // Both connection lists use XmlArray with connection-info items, so each maps to a wrapper
      // element holding repeated children. A reply without the wrapper leaves the array null
      // rather than empty, so callers must check for null before iterating.
      get { return DCConnectionField; }
      set { DCConnectionField = value; }
    }

    ///<remarks/>
    [XmlElement("DNS-domainname")]
    public string DNSDomainname {
      get { return DNSDomainnameField; }
      set { DNSDomainnameField = value; }
    }

    ///<remarks/>
    [XmlArray("LDAP-connection")]
    [XmlArrayItem("connection-info")]
    public ConnectionInfo[] LDAPConnection {
      get { return LDAPConnectionField; }
      set { LDAPConnectionField = value; }
    }

    ///<remarks/>
    [XmlElement("NetBIOS-domainname")]
    public string NetBIOSDomainname {
      get { return NetBIOSDomainnameField; }
      set { NetBIOSDomainnameField = value; }
    }

    ///<remarks/>
    [XmlElement("NetBIOS-servername")]
    [Required]
    public string NetBIOSServername {
      // Marked Required together with AuthType and SecurityStyle, unlike the optional strings
      // around it; the setter itself still accepts null.
      get { return NetBIOSServernameField; }
      set { NetBIOSServernameField = value; }
    }

    ///<remarks/>
    [XmlElement("Windows-type")]
    public string WindowsType {
      get { return WindowsTypeField; }
      set { WindowsTypeField = value; }
    }

    ///<remarks/>
    [XmlElement("auth-type")]
    [Required]
    public string AuthType {
      get { return AuthTypeField; }
      set { AuthTypeField = value; }
    }

    ///<remarks/>
    [XmlElement("security-style")]
    [Required]
    public string SecurityStyle {
      get { return SecurityStyleField; }
      set { SecurityStyleField = value; }
    }

    #endregion

    #region Fields

    private string ADSiteField;

    private ConnectionInfo[] DCConnectionField;

    private string DNSDomainnameField;

    private ConnectionInfo[] LDAPConnectionField;

    private string NetBIOSDomainnameField;

    private string NetBIOSServernameField;

    private string WindowsTypeField;

    private string AuthTypeField;

    private string SecurityStyleField;

    #endregion
  }
}
