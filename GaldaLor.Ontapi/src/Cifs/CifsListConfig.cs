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
  /// Results*:
  ///    AD-site?: string
  ///    DC-connection[]*: connection-info*
  ///    DNS-domainname?: string
  ///    LDAP-connection[]*: connection-info*
  ///    NetBIOS-domainname?: string
  ///    NetBIOS-servername: string
  ///    Windows-type?: string
  ///    auth-type: string
  ///    security-style: string
  /// </pre>
  /// </summary>
  [XmlRoot("cifs-list-config")]
  public class CifsListConfig : NaApi<CifsListConfigResult> {
    #region Properties
    #endregion

    #region Fields
    #endregion
  }
}
